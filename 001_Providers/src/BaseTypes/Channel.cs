using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class Channel
    {
        public ChannelID m_ID;
        public string m_Caption;
        public int m_ChannelNumber;
        public ushort m_OrigenalChannelNumber;
        public int m_TempPositionInTree;
        public int m_IndexInSourceList;
        public int m_ChCounter;
        public ETunerTypes m_TunerType;
        public int m_Frequency;
        public int m_SymbolRate;
        public bool m_IsVertPol;
        public DvbModulationPack m_DvbModulationPack;
        public S2ExtParams m_S2Ext;
        public string m_Url;
        public string m_ProviderName;
        public string m_NetworkName;
        public EScannerTag m_ScannerTag;
        public EUserChangedFlags m_UserChangedFlags;
        public List<AdditionLink> m_AdditionLinks;
        public int m_ImportTime;
        public string m_LogoFileNameCache;
        public EImageIndex GetImageIndex() { throw new NotImplementedException(); }
        public EChannelType GetChannelType() { throw new NotImplementedException(); }
        public Channel CloneMe() { throw new NotImplementedException(); }
        public static bool IsEmptyName(string s) { throw new NotImplementedException(); }
        public void UpdateParametersFromScannedChannel(Channel src, bool isImport) { throw new NotImplementedException(); }
        public bool IsUserChangedFlag(EUserChangedFlags f) { throw new NotImplementedException(); }
        public void SetFlag(EChFlags f, bool v) { throw new NotImplementedException(); }
        public enum EScannerTag
        {
            Unknow,
            Lost,
            Updated,
            New,
        }
    }
}
