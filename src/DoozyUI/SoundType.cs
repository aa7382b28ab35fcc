/*
 * Defines three sound groups; All is 0 and is therefore the default value.
 */
namespace DoozyUI
{
    public enum SoundType
    {
        All,
        UIButtons,
        UIElements
    }
}
