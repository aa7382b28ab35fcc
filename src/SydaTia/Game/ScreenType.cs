/*
 * Defines screen kinds with explicit values; None is 0 and is the default.
 */
namespace SydaTia.Game
{
    public enum ScreenType
    {
        None = 0,

        Normal = 1,

        IPhoneX = 2
    }
}
