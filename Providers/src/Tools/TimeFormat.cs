using System;

namespace Tools
{
    public class TimeFormat
    {
        /// <summary>
        /// The local time of a UTC moment in the user's short time format, e.g. 20:15.
        /// </summary>
        public static string ShortTimeStringUtc(DateTime utc)
        {
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime().ToString("t");
        }
    }
}
