using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class NewEpgEventParams
    {
        public ChannelID ChannelID;
    }
}
