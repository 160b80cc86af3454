/*
 * Answers the render back API with fixed values: no current channel, channel changes and archive
 * lookups fail, event registration is ignored, every local string is "demo" and scheduler
 * intervals are null.
 */
using System;
using System.Collections.Generic;
using BaseTypes;
using EPG.Data;

namespace EPG.UI
{
    class EpgRenderBackAPIDemo : IEpgRenderBackAPI
    {
        #region IEpgRenderBackAPI Members

        public BaseTypes.Channel IEpgRenderBackAPI_GetCurrentChannel()
        {
            return null;
        }

        public bool IEpgRenderBackAPI_SetCurrentChannel(BaseTypes.ChannelID id, DateTime utctime)
        {
            return false;
        }

        /// <summary>
        /// Leaves utcBegin and utcEnd unchanged and reports no archive.
        /// </summary>
        public bool IEpgRenderBackAPI_GetArchiveBounds(BaseTypes.ChannelID id, ref DateTime utcBegin, ref DateTime utcEnd)
        {
            return false;
        }

        

        public void IEpgRenderBackAPI_SchedulerTableChanged_EventRegistration(EventHandler proc)
        {
        }

        public void IEpgRenderBackAPI_SchedulerTableChanged_EventUnRegistration(EventHandler proc)
        {
        }


        public string IEpgRenderBackAPI_GetString(ELocalStrings s)
        {
            return "demo";
        }

        public List<SchedulerTimeInterval> IEpgRenderBackAPI_GetSchedulerIntervals(List<ChannelID> listID, DateTime begin, DateTime end)
        {
            return null;
        }

        #endregion
    }
}
