using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class EpgChannel
    {
        public EpgChannel(Channel ch, object param) { }
        public Channel OrigenalChannel;
        public EpgEventList Events;
        public EpgEventList GetEventsOrArchiveTimeline() { throw new NotImplementedException(); }
        public int unsafeFindFirstGoodEvent(DateTime time) { throw new NotImplementedException(); }
        public static bool IsGoodForArchiveTimeLine(Channel ch) { throw new NotImplementedException(); }
    }
}
