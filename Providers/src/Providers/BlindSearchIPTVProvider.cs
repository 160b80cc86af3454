namespace Providers
{
    /// <summary>
    /// IPTV channels found by searching a range of network addresses.
    /// </summary>
    public class BlindSearchIPTVProvider : BaseNetProvider
    {
    }
}
