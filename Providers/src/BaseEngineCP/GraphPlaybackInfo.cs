/*
 * Holds the playback status of one graph: tuner type, pause and crypt flags, playback mode, video
 * format, transport-stream flag and signal info.
 */
using BaseEngine;
using BaseTypes;

namespace BaseEngineCP
{
    public class GraphPlaybackInfo
    {
        public ETunerTypes TunerType;
        public bool bIsPaused;
        public bool bIsCrypted;
        public EEnginePlayBackMode EnginePlayBackMode;
        public EVideoFormatType VideoType;
        public bool bIsTS;
        public bool IsMoreOneStream;

        public SignalInfo Signal = new SignalInfo();

        /// <summary>
        /// The signal fields start at -1 so that they read as not yet known, rather than as false
        /// or as zero quality.
        /// </summary>
        public GraphPlaybackInfo()
        {
            Signal.m_bSignalLockedOrMinus = -1;
            Signal.m_bSignalPresentOrMinus = -1;
            Signal.m_QualityOrMinus = -1;
            
        }
    }
}
