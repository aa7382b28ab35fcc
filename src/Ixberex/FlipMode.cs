/*
 * Defines two flip directions; RightToLeft is 0 and is the default value.
 */
namespace Ixberex
{
    public enum FlipMode
    {
        RightToLeft,
        LeftToRight
    }
}
