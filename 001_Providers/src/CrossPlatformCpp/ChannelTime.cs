using System;

namespace CrossPlatformCpp
{
    /// <summary>
    /// The clock of the channel being played. A channel played live (set with DateTime.MinValue)
    /// has no moment of its own; one played from an archive runs on from the moment it was set to.
    /// </summary>
    public static class ChannelTime
    {
        static DateTime s_ChannelUtc = DateTime.MinValue;
        static DateTime s_SetAtUtc;

        public static DateTime UtcNow() { return DateTime.UtcNow; }

        /// <summary>
        /// The moment of the playing channel to ask an online source for: DateTime.MinValue when
        /// live.
        /// </summary>
        public static DateTime GetTimeForOtt()
        {
            if (s_ChannelUtc == DateTime.MinValue)
                return DateTime.MinValue;
            return s_ChannelUtc + (DateTime.UtcNow - s_SetAtUtc);
        }

        public static void OnChangeChannel(DateTime utc)
        {
            s_ChannelUtc = utc;
            s_SetAtUtc = DateTime.UtcNow;
        }
    }
}
