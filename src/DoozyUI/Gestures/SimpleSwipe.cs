/*
 * Defines swipe directions with None at 0, so an unset value reads as None.
 */
namespace DoozyUI.Gestures
{
    public enum SimpleSwipe
    {
        None,
        Left,
        Right,
        Up,
        Down
    }
}
