namespace BaseTypes
{
    /// <summary>
    /// Text information the engine reports about a channel; the code reads only the channel it
    /// belongs to.
    /// </summary>
    public class ChannelTextInfo
    {
        public Channel m_Channel;
    }
}
