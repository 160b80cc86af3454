namespace Providers
{
    /// <summary>
    /// IPTV channels from an M3U list; m_TransponderListID names the list (a list of the IPTV
    /// transponder folders, or its address).
    /// </summary>
    public class CustomListProvider : BaseNetProvider
    {
    }
}
