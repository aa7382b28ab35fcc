/*
 * Defines five alignment choices numbered 0 to 4; Left is the default.
 */
namespace Ixberex
{
    public enum Alignment
    {
        Left,
        Mid,
        Right,
        Top,
        Bottom
    }
}
