using System;
using System.Collections.Generic;

namespace CPC.Engines
{
    public enum EPlaybackEngineType
    {
        MeldaTraEngine,
        ChromecastPlus,
    }
}
