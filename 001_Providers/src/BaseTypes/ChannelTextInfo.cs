namespace BaseTypes
{
    /// <summary>
    /// Text the engine has about a channel (name and now-playing line from the stream), with the
    /// channel it belongs to.
    /// </summary>
    public class ChannelTextInfo
    {
        public Channel m_Channel;
        public string m_Text;
    }
}
