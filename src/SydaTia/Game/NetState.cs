/*
 * Defines connection states in the lowercase-named netState; None is 0 and is the default.
 */
namespace SydaTia.Game
{
    public enum netState
    {
        None,

        ToConnect,

        Connected,

        ToDisconnect,

        DisConnected
    }
}
