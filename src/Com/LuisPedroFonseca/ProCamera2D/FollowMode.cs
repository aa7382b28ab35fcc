/*
 * Defines three follow modes; BothAxis is 0 and is therefore the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum FollowMode
    {
        BothAxis,
        HorizontalAxis,
        VerticalAxis
    }
}
