namespace Providers
{
    /// <summary>
    /// A provider whose channels come over the network rather than from a tuner.
    /// </summary>
    public class BaseNetProvider : Provider
    {
        public BaseNetProvider()
        {
            m_TunerType = BaseTypes.ETunerTypes.IPTV;
        }
    }
}
