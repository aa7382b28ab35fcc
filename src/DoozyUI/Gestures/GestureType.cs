/*
 * Defines three gesture kinds numbered 0 to 2; Tap is the default.
 */
namespace DoozyUI.Gestures
{
    public enum GestureType
    {
        Tap,
        LongTap,
        Swipe
    }
}
