/*
 * Defines two trigger shapes; CIRCLE is 0 and is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerShape
    {
        CIRCLE,
        RECTANGLE
    }
}
