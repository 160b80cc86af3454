using System;
using System.Collections.Generic;

namespace CPC.Engines.ProgEngine
{
    public class PlaybackWay
    {
        public enum EWay
        {
            MediaCodec,
        }
    }
}
