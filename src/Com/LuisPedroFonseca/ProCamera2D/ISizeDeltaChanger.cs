/*
 * Declares a hook that maps delta time and a size delta to a new delta, with a settable order
 * value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface ISizeDeltaChanger
    {
        int SDCOrder { get; set; }

        float AdjustSize(float deltaTime, float originalDelta);
    }
}
