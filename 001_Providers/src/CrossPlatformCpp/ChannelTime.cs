using System;
using System.Collections.Generic;

namespace CrossPlatformCpp
{
    public static class ChannelTime
    {
        public static DateTime UtcNow() { throw new NotImplementedException(); }
        public static DateTime GetTimeForOtt() { throw new NotImplementedException(); }
        public static void OnChangeChannel(DateTime utc) { throw new NotImplementedException(); }
    }
}
