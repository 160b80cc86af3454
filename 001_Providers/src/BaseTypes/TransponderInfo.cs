using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class TransponderInfo
    {
        public TransponderInfo() { }
        public int m_Frequency;
        public int m_SymbolRate;
        public bool m_IsVertPol;
        public DvbModulationPack m_DvbModulationPack;
        public S2ExtParams m_S2Ext;
        public string m_ChName;
        public string m_Url;
    }
}
