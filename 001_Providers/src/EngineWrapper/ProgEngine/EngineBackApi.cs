using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    public class EngineBackApi
    {
        public void DoVideoSize(int graphid, int w, int h, int ratioX, int ratioY) { throw new NotImplementedException(); }
        public void DoAfterInitPlayback(GraphID id) { throw new NotImplementedException(); }
        public void DoAfterChangeGraph(bool b, GraphID id) { throw new NotImplementedException(); }
        public void DoRequestDownloadClipInPlaceOfRecord(GraphID id, bool b) { throw new NotImplementedException(); }
        public void DoOnSendSubChannels(GraphID id) { throw new NotImplementedException(); }
        public void DoUpdateSecondScreenState(GraphID id, ulong param) { throw new NotImplementedException(); }
        public void DoBeforeStopOldChannelOnGraph(GraphID id) { throw new NotImplementedException(); }
        public void DoChangeTunerState(GraphID id, int state, int bufferLevel, int peers) { throw new NotImplementedException(); }
        public void DoNotSupportedChannel(string url, string type, int operation, bool permanent) { throw new NotImplementedException(); }
        public void DoRadioStatusText(long time, string text) { throw new NotImplementedException(); }
        public void OnAddEpgEvent(int sid, ulong transponderID, uint devID, int tid, int nid, int content, long utcTime, int duration, string text) { throw new NotImplementedException(); }
        public void DoUpdateDynamicUrl(GraphID id, string line) { throw new NotImplementedException(); }
        public void OnPlaybackFinished(GraphID gr, int framesOrMinus, int durationMS, int scale100ms) { throw new NotImplementedException(); }
        public void DoChannelTextInfo2(ChannelTextInfo info) { throw new NotImplementedException(); }
        public void UpdateDynamicUrl_AddEvent(UpdateDynamicUrlHandler h) { throw new NotImplementedException(); }
        public void UpdateDynamicUrl_RemoveEvent(UpdateDynamicUrlHandler h) { throw new NotImplementedException(); }
        public void RequestDownloadClipInPlaceOfRecord_AddEvent(RequestDownloadClipInPlaceOfRecordHandler h) { throw new NotImplementedException(); }
        public void RequestDownloadClipInPlaceOfRecord_RemoveEvent(RequestDownloadClipInPlaceOfRecordHandler h) { throw new NotImplementedException(); }
        public delegate void RequestDownloadClipInPlaceOfRecordHandler(GraphID graphID, bool closeGraph);
        public delegate void UpdateDynamicUrlHandler(GraphID graphID, Channel ch);
    }
}
