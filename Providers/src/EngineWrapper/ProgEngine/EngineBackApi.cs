using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using CPC.Engines;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// The engine's call-backs as events of the host (EnginePlatformApiCPCImp._BackApi). Each Do.../On...
    /// raises its event on the engine's thread; with no subscriber it does nothing.
    /// </summary>
    public class EngineBackApi
    {
        public delegate void VideoSizeHandler(int graphid, int w, int h, int ratioX, int ratioY);
        public delegate void GraphHandler(GraphID id);
        public delegate void AfterChangeGraphHandler(bool b, GraphID id);
        public delegate void RequestDownloadClipInPlaceOfRecordHandler(GraphID graphID, bool closeGraph);
        public delegate void UpdateSecondScreenStateHandler(GraphID id, ulong param);
        public delegate void NotSupportedChannelHandler(string url, string type, int operation, bool permanent);
        public delegate void RadioStatusTextHandler(DateTime utc, string text);
        public delegate void UpdateDynamicUrlHandler(GraphID graphID, Channel ch);
        public delegate void PlaybackFinishedHandler(GraphID gr, int framesOrMinus, int durationMS, int scale100ms);
        public delegate void ChannelTextInfoHandler(ChannelTextInfo info);

        public event VideoSizeHandler VideoSize;
        public event GraphHandler AfterInitPlayback;
        public event AfterChangeGraphHandler AfterChangeGraph;
        public event GraphHandler SendSubChannels;
        public event UpdateSecondScreenStateHandler UpdateSecondScreenState;
        public event GraphHandler BeforeStopOldChannelOnGraph;
        public event NotSupportedChannelHandler NotSupportedChannel;
        public event RadioStatusTextHandler RadioStatusText;
        public event PlaybackFinishedHandler PlaybackFinished;
        public event ChannelTextInfoHandler ChannelTextInfoReceived;

        object csUpdateDynamicUrl = new object();
        event UpdateDynamicUrlHandler UpdateDynamicUrl;
        object csRequestDownloadClip = new object();
        event RequestDownloadClipInPlaceOfRecordHandler RequestDownloadClipInPlaceOfRecord;

        public void UpdateDynamicUrl_AddEvent(UpdateDynamicUrlHandler h)
        {
            lock (csUpdateDynamicUrl)
                UpdateDynamicUrl += h;
        }

        public void UpdateDynamicUrl_RemoveEvent(UpdateDynamicUrlHandler h)
        {
            lock (csUpdateDynamicUrl)
                UpdateDynamicUrl -= h;
        }

        public void RequestDownloadClipInPlaceOfRecord_AddEvent(RequestDownloadClipInPlaceOfRecordHandler h)
        {
            lock (csRequestDownloadClip)
                RequestDownloadClipInPlaceOfRecord += h;
        }

        public void RequestDownloadClipInPlaceOfRecord_RemoveEvent(RequestDownloadClipInPlaceOfRecordHandler h)
        {
            lock (csRequestDownloadClip)
                RequestDownloadClipInPlaceOfRecord -= h;
        }

        public void DoVideoSize(int graphid, int w, int h, int ratioX, int ratioY)
        {
            VideoSize?.Invoke(graphid, w, h, ratioX, ratioY);
        }

        public void DoAfterInitPlayback(GraphID id)
        {
            AfterInitPlayback?.Invoke(id);
        }

        public void DoAfterChangeGraph(bool b, GraphID id)
        {
            AfterChangeGraph?.Invoke(b, id);
        }

        public void DoRequestDownloadClipInPlaceOfRecord(GraphID id, bool closeGraph)
        {
            lock (csRequestDownloadClip)
                RequestDownloadClipInPlaceOfRecord?.Invoke(id, closeGraph);
        }

        public void DoOnSendSubChannels(GraphID id)
        {
            SendSubChannels?.Invoke(id);
        }

        public void DoUpdateSecondScreenState(GraphID id, ulong param)
        {
            UpdateSecondScreenState?.Invoke(id, param);
        }

        public void DoBeforeStopOldChannelOnGraph(GraphID id)
        {
            BeforeStopOldChannelOnGraph?.Invoke(id);
        }

        /// <summary>
        /// The engine's int state is an ENetworkConnectionStatus; it goes to the tuner status hook.
        /// </summary>
        public void DoChangeTunerState(GraphID id, int state, int bufferLevel, int peers)
        {
            StaticProgEngineEvents.DoTunerStatus(id, (ENetworkConnectionStatus)state, bufferLevel, peers);
        }

        public void DoNotSupportedChannel(string url, string type, int operation, bool permanent)
        {
            NotSupportedChannel?.Invoke(url, type, operation, permanent);
        }

        public void DoRadioStatusText(long time, string text)
        {
            RadioStatusText?.Invoke(JniTextConvertor.JniTimeToUtc(time), text);
        }

        /// <summary>
        /// A guide event read from the stream. The text holds one block per language, blocks
        /// joined with "||||": the language code (ISO 639-2) on the first line, the caption on the
        /// second, the description on the rest; content is the DVB content byte. The event goes to
        /// StaticProgEngineEvents.OnAddNewEvent (the main EPG storage's receiver) under the channel
        /// devID/transponderID/sid.
        /// </summary>
        public void OnAddEpgEvent(int sid, ulong transponderID, uint devID, int tid, int nid, int content, long utcTime, int duration, string text)
        {
            StaticProgEngineEvents.OnAddNewEventHandler h = StaticProgEngineEvents.OnAddNewEvent;
            if (h == null)
                return;
            NewEpgEventParams p = new NewEpgEventParams();
            p.ChannelID.m_DevID = new DeviceID(devID);
            p.ChannelID.m_TransponderID = transponderID;
            p.ChannelID.m_SID = (ushort)sid;
            EpgEvent ev = new EpgEvent();
            ev.UtcTime = JniTextConvertor.JniTimeToUtc(utcTime);
            ev.Duration = TimeSpan.FromSeconds(duration);
            ev.Content = (byte)content;
            foreach (string block in JniTextConvertor.MySplit(text, JniTextConvertor.ListSeparator))
            {
                List<string> lines = JniTextConvertor.MySplit(block.Trim('\r', '\n'));
                if (lines.Count < 2)
                    continue;
                LanguageID lng = new LanguageID();
                lng.SetLanguageID3(lines[0].Trim());
                ev.Strings[lng.UIntValue] = new EpgEventText(lines[1], string.Join("\n", lines.GetRange(2, lines.Count - 2)));
            }
            h(p, ev);
        }

        /// <summary>
        /// The engine asks for a fresh address of the channel it plays (line is the channel's text
        /// form); a line that is no channel is dropped.
        /// </summary>
        public void DoUpdateDynamicUrl(GraphID id, string line)
        {
            Channel ch = JniTextConvertor.JniToChannel(line);
            if (ch == null)
                return;
            lock (csUpdateDynamicUrl)
                UpdateDynamicUrl?.Invoke(id, ch);
        }

        /// <summary>
        /// A file playback ended. Frames of 0 or more mean it was a speed test (EnAPI_PlaybackFile with
        /// isTest), whose result goes to the owner's dialog.
        /// </summary>
        public void OnPlaybackFinished(GraphID gr, int framesOrMinus, int durationMS, int scale100ms)
        {
            PlaybackFinished?.Invoke(gr, framesOrMinus, durationMS, scale100ms);
            if (framesOrMinus >= 0 && CpcEnginesManager.Owner != null)
                CpcEnginesManager.Owner.Dlg_SpeedResult(framesOrMinus, durationMS, scale100ms);
        }

        public void DoChannelTextInfo2(ChannelTextInfo info)
        {
            ChannelTextInfoReceived?.Invoke(info);
        }
    }
}
