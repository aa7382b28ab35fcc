/*
 * Defines three update timings; LateUpdate is 0 and is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum UpdateType
    {
        LateUpdate,
        FixedUpdate,
        ManualUpdate
    }
}
