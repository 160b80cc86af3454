namespace Providers
{
    /// <summary>
    /// Channels from a DVB-C, DVB-T/ISDB-T or ATSC tuner; m_TransponderListID names the region
    /// list it scans.
    /// </summary>
    public class DvbTunerProvider : Provider
    {
    }
}
