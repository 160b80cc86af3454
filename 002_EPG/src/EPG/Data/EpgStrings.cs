using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public static class EpgStrings
    {
        public static string FromWeb(string s) { throw new NotImplementedException(); }
    }
}
