using System.Collections.Generic;
using BaseTypes;

namespace BaseEngine
{
    /// <summary>
    /// What the engine knows of the stream it plays (JniTextConvertor.JniToMediaProperties).
    /// Numbers left at 0 and null texts are not known.
    /// </summary>
    public class MediaProperties
    {
        public EVideoFormatType m_VideoType;
        public int m_Width;
        public int m_Height;
        public int m_RatioX;
        public int m_RatioY;
        public string m_AudioCodec;
        public int m_AudioChannels;
        public int m_SampleRate;
        public int m_BitrateKbps;
        public List<ChannelLngStream> m_Streams = new List<ChannelLngStream>();
    }
}
