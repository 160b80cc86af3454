using System;
using System.Collections.Generic;

namespace CPC.Engines
{
    public static class Log
    {
        public static void WriteLine(string s) { throw new NotImplementedException(); }
    }
}
