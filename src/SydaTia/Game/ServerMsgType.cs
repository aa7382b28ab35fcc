/*
 * Uses the same Token and Cash values as ClientMsgType, but stores them as Int16.
 */
using System;

namespace SydaTia.Game
{
    public enum ServerMsgType : Int16
    {
        Token = 0,
        Cash = 1
    }
}
