/*
 * Declares a hook that returns a replacement size from delta time and the original size, with a
 * settable order value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface ISizeOverrider
    {
        int SOOrder { get; set; }

        float OverrideSize(float deltaTime, float originalSize);
    }
}
