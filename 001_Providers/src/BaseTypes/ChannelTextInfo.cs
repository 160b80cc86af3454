using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class ChannelTextInfo
    {
        public Channel m_Channel;
    }
}
