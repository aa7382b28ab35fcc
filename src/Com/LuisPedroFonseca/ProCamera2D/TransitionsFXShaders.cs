/*
 * Defines six transition effect kinds, numbered 0 to 5 in declaration order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionsFXShaders
    {
        Fade,
        Circle,
        Shutters,
        Wipe,
        Blinds,
        Texture,
    }
}
