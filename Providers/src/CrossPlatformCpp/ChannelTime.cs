using System;

namespace CrossPlatformCpp
{
    /// <summary>
    /// The clock of the channel being played. A channel played live (set with DateTime.MinValue)
    /// has no moment of its own; one played from an archive runs on from the moment it was set to.
    /// </summary>
    public static class ChannelTime
    {
        static DateTime g_ChannelUtc = DateTime.MinValue;
        static DateTime g_SetAtUtc;

        public static DateTime UtcNow() { return DateTime.UtcNow; }

        /// <summary>
        /// The moment of the playing channel to ask an online source for: DateTime.MinValue when
        /// live.
        /// </summary>
        public static DateTime GetTimeForOtt()
        {
            if (g_ChannelUtc == DateTime.MinValue)
                return DateTime.MinValue;
            return g_ChannelUtc + (DateTime.UtcNow - g_SetAtUtc);
        }

        public static void OnChangeChannel(DateTime utc)
        {
            g_ChannelUtc = utc;
            g_SetAtUtc = DateTime.UtcNow;
        }
    }
}
