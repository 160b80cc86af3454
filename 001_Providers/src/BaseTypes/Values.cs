using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public static class Values
    {
        public static bool IsDvbS2(EModulationValues m) { throw new NotImplementedException(); }
        public static string ModulationAsString(EModulationValues m, bool shortForm) { throw new NotImplementedException(); }
        public static EModulationValues ModulationFromString(string s) { throw new NotImplementedException(); }
    }
}
