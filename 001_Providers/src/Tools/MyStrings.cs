using System;
using System.Collections.Generic;
using BaseTypes;

namespace Tools
{
    public class MyStrings
    {
        public static int SafeToInt(string s) { throw new NotImplementedException(); }
        public static bool IsRTLPresent(string s) { throw new NotImplementedException(); }
        public static bool IsRTLPresent(string s, LanguageID id) { throw new NotImplementedException(); }
    }
}
