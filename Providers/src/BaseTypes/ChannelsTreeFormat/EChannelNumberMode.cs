/*
 * Channel numbering modes; only Numbers is declared.
 */
using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    public enum EChannelNumberMode
    {
        Numbers,
    }
}
