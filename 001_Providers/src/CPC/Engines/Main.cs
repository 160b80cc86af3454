using System;
using System.Collections.Generic;

namespace CPC.Engines
{
    public static class Main
    {
        public static PlaybackEnginesManager Engines;
        public static void CreatePlaybackWayEngineIfNeedHelper(EPlaybackEngineType type) { throw new NotImplementedException(); }
    }
}
