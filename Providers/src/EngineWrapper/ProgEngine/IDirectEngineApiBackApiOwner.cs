/*
 * Declares the call-backs that the native engine makes into the host, with parameters in raw
 * engine form: int graph numbers, 64-bit times, channel and media data as text, and bitmaps as
 * IntPtr. Several match a converter in EngineBackApi: OnAddEpgEvent has the same parameters as
 * EngineBackApi.OnAddEpgEvent, OnUpdateDynamicUrl the same as DoUpdateDynamicUrl, and
 * OnPlaybackFinished the same as its namesake.
 */
using System;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// What the native engine calls back (DirectEngineApiBackApiOwner implements it).
    /// </summary>
    public interface IDirectEngineApiBackApiOwner
    {
        void OnVideoSize(int graphid, int w, int h, int ratioX, int ratioY);
        /// <summary>
        /// Carries a graph event by numeric ID with one 64-bit parameter, instead of one method per
        /// event.
        /// </summary>
        void OnGraphEvent(int eventID, int graphID, UInt64 param);
        void OnChangeTunerState(GraphID graphID, int state, int bufferLevel, int peers);
        void OnNotSupportedChannel(string url, string type, int operation, bool permanent);
        void OnMediaProperties(GraphID graphID, string text);
        /// <summary>
        /// The time is in the engine's text format, seconds since 1970 UTC, which
        /// JniTextConvertor.JniTimeToUtc reads.
        /// </summary>
        void OnSendStatusText(Int64 time, string text);
        void OnAddEpgEvent(int sid, UInt64 TransponderID, uint devID, int tid, int nid, int content, Int64 utcTime, int duataion, string text);
        void OnAfterScanTransponder(bool signal_locked);
        void OnUpdateRecordState(RecordProcessID id, string fnameOrNull, ERecordUpdateType state, ESchedulerCommand finalAction);
        void OnTextSubtitles(GraphID graphID, int charsPerLine, string line3);
        void OnBitmapSubtitles(GraphID graphID, BitmapSubtitlesParams bmp);
        /// <summary>
        /// The line is a channel in the "key=value" text form that JniTextConvertor.JniToChannel
        /// parses.
        /// </summary>
        void OnUpdateDynamicUrl(GraphID graphID, string line);
        void OnPlaybackFinished(GraphID gr, int framesOrMinus, int durationMS, int scale100ms);
        int OnOnUiCommand(int cmd, uint param, string strParam);
        void OnRemoteControlKey(string key);
        void OnChannelTextInfo(ChannelTextInfo info, string channel);
        void OnMPOpenUrl(GraphID graphID, int setChID, string url);
        void OnChangePlaybackMode(GraphID graphID, int setChID, int mode);
        void UiCall(int param);
        void OnMosaicImage(BaseEngine.Mosaic.EResult result, string chID, IntPtr bmp);
        IntPtr GetMainWinHandleForEngineStart();
        void PreinitIfNeed(string logPath, BaseEngineCP.ELogMode logMode);
    }
}
