/*
 * Defines client message kinds as ints, with Token as 0 and Cash as 1.
 */
namespace SydaTia.Game
{
    public enum ClientMsgType : int
    {
        Token = 0,
        Cash = 1
    }
}
