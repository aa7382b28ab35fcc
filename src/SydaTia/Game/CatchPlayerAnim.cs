/*
 * Defines two animation states; idle is 0, so it is the default.
 */
namespace SydaTia.Game
{
    public enum CatchPlayerAnim
    {
        idle,

        run
    }
}
