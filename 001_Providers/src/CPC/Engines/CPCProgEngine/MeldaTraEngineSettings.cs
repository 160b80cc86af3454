using System;
using System.Collections.Generic;

namespace CPC.Engines.CPCProgEngine
{
    public static class MeldaTraEngineSettings
    {
        public static void ApplySettingsAndCodecs() { throw new NotImplementedException(); }
    }
}
