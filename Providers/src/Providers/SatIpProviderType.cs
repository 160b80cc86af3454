namespace Providers
{
    /// <summary>
    /// A satellite tuner reached over the network (SAT>IP server).
    /// </summary>
    public class SatIpProviderType : SatelliteTunerProvider
    {
    }
}
