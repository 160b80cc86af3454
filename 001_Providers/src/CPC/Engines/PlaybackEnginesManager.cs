using System;
using System.Collections.Generic;
using BaseEngineCP;

namespace CPC.Engines
{
    public class PlaybackEnginesManager
    {
        public static bool _bBackAfterExternalPlayer;
        public IBaseEngine Current;
    }
}
