/*
 * Defines two transition directions; Horizontal is 0 and is the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXDirection
    {
        Horizontal,
        Vertical
    }
}
