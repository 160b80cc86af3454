namespace Providers.OTTBase
{
    /// <summary>
    /// Channels from an online TV service reached through its web API.
    /// </summary>
    public class OTTBaseProviderType : BaseNetProvider
    {
        public OTTBaseProviderType()
        {
            m_TunerType = BaseTypes.ETunerTypes.OnlineTV;
        }
    }
}
