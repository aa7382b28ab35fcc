/*
 * Defines four easing choices numbered 0 to 3 in declaration order, so EaseInOut is the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType
    {
        EaseInOut,
        EaseOut,
        EaseIn,
        Linear
    }
}
