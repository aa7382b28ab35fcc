/*
 * Defines three axis-pair choices for movement; XY is 0 and is the default.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum MovementAxis
    {
        XY,
        XZ,
        YZ
    }
}
