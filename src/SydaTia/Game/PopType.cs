/*
 * Defines five popup kinds with explicit values 0 to 4; DailyLogin is the default.
 */
namespace SydaTia.Game
{
    public enum PopType
    {
        DailyLogin = 0,

        PlayTips = 1,

        CommonPlayTips = 2,

        Reward = 3,

        CommonTip = 4
    }
}
