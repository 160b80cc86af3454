namespace BaseTypes
{
    /// <summary>
    /// One elementary stream of a channel: its PID, kind and language code.
    /// </summary>
    public class ChannelLngStream
    {
        public ushort m_Pid;
        public EStreamTypes m_StreamType;
        public string m_Language;
    }
}
