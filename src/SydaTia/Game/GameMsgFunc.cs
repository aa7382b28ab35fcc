/*
 * Declares a generic delegate that takes one argument of type T and returns nothing.
 */
namespace SydaTia.Game
{
    public delegate void GameMsgFunc<T>(T arg);
}
