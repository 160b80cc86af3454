using System;
using System.Collections.Generic;

namespace CPC.Engines
{
    public class EnginesSettings
    {
        public static void Load2(Tools.NetIniFile ini, string prefix) { throw new NotImplementedException(); }
        public enum EAc3PlaybackWay
        {
            AsUsual,
            DOUT,
        }
        public enum EDeinterlaceMode
        {
            yadif,
        }
        public enum EVodPlaybackWay
        {
            MediaCodec,
        }
    }
}
