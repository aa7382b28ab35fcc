/*
 * Defines four auto-scale modes; None is 0, the value any unset field holds.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum AutoScaleMode
    {
        None,
        Floor,
        Ceil,
        Round
    }
}
