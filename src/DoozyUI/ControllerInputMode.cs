/*
 * Defines three input modes; None is 0, the value of an unset field.
 */
namespace DoozyUI
{
    public enum ControllerInputMode
    {
        None,
        KeyCode,
        VirtualButton
    }
}
