/*
 * Defines four sides numbered 0 to 3 in order; Left is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXSide
    {
        Left,
        Right,
        Up,
        Down
    }
}
