/*
 * Declares a void hook that takes delta time, with its own settable order value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPreMover
    {
        int PrMOrder { get; set; }

        void PreMove(float deltaTime);
    }
}
