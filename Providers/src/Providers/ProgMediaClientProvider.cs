namespace Providers
{
    /// <summary>
    /// Channels served by a media server on the network.
    /// </summary>
    public class ProgMediaClientProvider : BaseNetProvider
    {
    }
}
