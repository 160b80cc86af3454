using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class ChannelLngStream
    {
        public ChannelLngStream() { }
        public ushort m_Pid;
        public EStreamTypes m_StreamType;
    }
}
