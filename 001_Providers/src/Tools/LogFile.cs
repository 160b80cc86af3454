using System;
using System.Collections.Generic;

namespace Tools
{
    public class LogFile
    {
        public void WriteLine(string s) { throw new NotImplementedException(); }
    }
}
