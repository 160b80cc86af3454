/*
 * Host services for the guide views: reading the current channel and switching it at a UTC time,
 * archive bounds returned through ref parameters, scheduler intervals for channels over a time
 * range, subscribing to scheduler changes, and localized strings.
 */
using System;
using System.Collections.Generic;
using BaseTypes;
using EPG.Data;

namespace EPG.UI
{
    public interface IEpgRenderBackAPI
    {
        Channel IEpgRenderBackAPI_GetCurrentChannel();
        bool IEpgRenderBackAPI_SetCurrentChannel(ChannelID id, DateTime utctime);
        bool IEpgRenderBackAPI_GetArchiveBounds(ChannelID id, ref DateTime utcBegin, ref DateTime utcEnd);
        void IEpgRenderBackAPI_SchedulerTableChanged_EventRegistration(EventHandler proc);
        void IEpgRenderBackAPI_SchedulerTableChanged_EventUnRegistration(EventHandler proc);
        string IEpgRenderBackAPI_GetString(ELocalStrings s);
        List<SchedulerTimeInterval> IEpgRenderBackAPI_GetSchedulerIntervals(List<ChannelID> listID, DateTime begin, DateTime end);
    }
}
