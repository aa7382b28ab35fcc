using System;
using System.Globalization;
using Ixberex;

namespace SydaTia.Game
{
    public static class UtilTools
    {
        /// <summary>
        /// Items refresh at local midnight: the seconds left until the next one.
        /// </summary>
        public static long GetItemRefreshSurplusSecond()
        {
            DateTime now = DateTime.Now;
            return (long)(now.Date.AddDays(1) - now).TotalSeconds;
        }

        /// <summary>
        /// Yesterday as month and day, e.g. "Dec 12".
        /// </summary>
        public static string GetYesterdayMonthStrDay()
        {
            return DateTime.Now.AddDays(-1).ToString("MMM d", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// count distinct random ints in [min, max), in random order.
        /// </summary>
        public static int[] GetRandomArray(int count, int min, int max)
        {
            int[] pool = new int[max - min];
            for (int i = 0; i < pool.Length; i++)
            {
                pool[i] = min + i;
            }

            int[] result = new int[count];
            for (int i = 0; i < count; i++)
            {
                int j = RandomHelper.Range(i, pool.Length);
                int temp = pool[i];
                pool[i] = pool[j];
                pool[j] = temp;
                result[i] = pool[i];
            }

            return result;
        }
    }
}
