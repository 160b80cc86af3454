namespace BaseTypes
{
    /// <summary>
    /// One entry of a transponder list: frequency in kHz, symbol rate in symbols/s (bandwidth in Hz
    /// for DVB-T/ISDB-T), polarisation and modulation for DVB-S; name and address for IPTV.
    /// </summary>
    public class TransponderInfo
    {
        public int m_Frequency;
        public int m_SymbolRate;
        public bool m_IsVertPol;
        public DvbModulationPack m_DvbModulationPack;
        public S2ExtParams m_S2Ext;
        public string m_ChName;
        public string m_Url;
    }
}
