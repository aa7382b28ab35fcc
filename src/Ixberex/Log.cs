/*
 * Passes each message object straight to Unity's console as info, warning or error, so Debug
 * decides how it becomes text.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 日志：i 普通信息，w 警告，e 错误（也可传入 Exception）。
    /// </summary>
    public static class Log
    {
        public static void i(object msg)
        {
            Debug.Log(msg);
        }

        public static void w(object msg)
        {
            Debug.LogWarning(msg);
        }

        public static void e(object msg)
        {
            Debug.LogError(msg);
        }
    }
}
