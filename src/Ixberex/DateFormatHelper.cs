namespace Ixberex
{
    /// <summary>
    /// Countdown texts from a number of seconds.
    /// </summary>
    public static class DateFormatHelper
    {
        /// <summary>
        /// The two largest units out of hours, minutes and seconds: "1h 05m", "2m 30s", "45s".
        /// </summary>
        public static string FormatMaxUnitTimeOutTwo(int seconds)
        {
            int hours = seconds / 3600;
            int minutes = seconds % 3600 / 60;
            int secs = seconds % 60;

            if (hours > 0)
            {
                return string.Format("{0}h {1:D2}m", hours, minutes);
            }
            if (minutes > 0)
            {
                return string.Format("{0}m {1:D2}s", minutes, secs);
            }
            return string.Format("{0}s", secs);
        }

        /// <summary>
        /// As FormatMaxUnitTimeOutTwo, with days as the largest unit: "3d 04h", "1h 05m".
        /// </summary>
        public static string FormatMaxUnitDayOutTwo(int seconds)
        {
            int days = seconds / 86400;
            int hours = seconds % 86400 / 3600;

            if (days > 0)
            {
                return string.Format("{0}d {1:D2}h", days, hours);
            }
            return FormatMaxUnitTimeOutTwo(seconds);
        }

        /// <summary>
        /// A clock-style countdown: "02:30", and "01:59:59" from one hour up.
        /// </summary>
        public static string FormatTime(int seconds)
        {
            return FormatRemainTime(seconds);
        }

        /// <summary>
        /// The same clock style as FormatTime.
        /// </summary>
        public static string FormatRemainTime(long seconds)
        {
            long hours = seconds / 3600;
            long minutes = seconds % 3600 / 60;
            long secs = seconds % 60;

            if (hours > 0)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, secs);
            }
            return string.Format("{0:D2}:{1:D2}", minutes, secs);
        }
    }
}
