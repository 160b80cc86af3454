/*
 * A scheduled span of a channel, in UTC, as IEpgRenderBackAPI_GetSchedulerIntervals returns them.
 */
using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class SchedulerTimeInterval
    {
        public ChannelID ChannelID;
        public DateTime UtcStart;
        public DateTime UtcEnd;
        public SchedulerTimeLineType Type;
    }
}
