using System;
using System.Collections.Generic;

namespace Tools
{
    public static class CfgString
    {
        public static string ToLower(string s) { throw new NotImplementedException(); }
        public static string ToUpper(string s) { throw new NotImplementedException(); }
        public static double ToDouble(string s) { throw new NotImplementedException(); }
    }
}
