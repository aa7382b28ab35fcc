/*
 * Defines two modes; Disable is 0, so an unset field reads as Disable.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerRailsMode
    {
        Disable,
        Enable
    }
}
