/*
 * Declares a void hook that takes delta time, with a settable order value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPostMover
    {
        int PMOrder { get; set; }

        void PostMove(float deltaTime);
    }
}
