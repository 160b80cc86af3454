using System;
using System.Collections.Generic;

namespace Tools
{
    public class TimeFormat
    {
        public static string ShortTimeStringUtc(DateTime utc) { throw new NotImplementedException(); }
    }
}
