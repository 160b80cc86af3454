using System;
using System.Collections.Generic;
using BaseEngine;

namespace CPC.Customization
{
    public static class CpcEnginesCustomManager
    {
        public static ECustomMode EngineCustomMode;
        public static string EngineCustomModeParams;
    }
}
