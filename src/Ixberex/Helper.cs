using System;
using UnityEngine;

namespace Ixberex
{
    public static class Helper
    {
        /// <summary>
        /// Unix time in seconds (UTC) from the wall clock, so saved times compare across sessions.
        /// </summary>
        public static long GetCurrentTimeSecond()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Reads "x{sep}y", e.g. "120|-40" with '|'.
        /// </summary>
        public static Vector2 String2Vector2(string s, char sep)
        {
            string[] values = s.Split(sep);
            return new Vector2(float.Parse(values[0]), float.Parse(values[1]));
        }
    }
}
