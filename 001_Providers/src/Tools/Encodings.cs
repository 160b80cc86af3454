using System;
using System.Collections.Generic;

namespace Tools
{
    public static class Encodings
    {
        public static System.Text.Encoding GetEncoding(int codepage) { throw new NotImplementedException(); }
    }
}
