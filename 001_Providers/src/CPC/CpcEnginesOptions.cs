using System;
using System.Collections.Generic;

namespace CPC
{
    public static class CpcEnginesOptions
    {
        public static bool LogEnabled;
        public static Tools.NetIniFile Ini;
        public static void LoadSettingsIfFirstTime(Tools.NetIniFile ini) { throw new NotImplementedException(); }
    }
}
