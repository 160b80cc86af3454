using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    public class TreeParams
    {
        public TreeParams() { }
        public TreeParams(TreeParams src) { }
        public string m_Caption;
        public string m_FileName;
        public bool m_bTV;
        public bool m_bRadio;
        public bool m_bOther;
        public ESortType m_SortType;
        public EGroupType m_GroupType;
        public EChannelNumberMode m_ChannelNumberMode;
        public bool m_bCompactStyle;
        public bool m_bIsPossibleChannelsInRootInGroupMode;
        public int m_MinBitrate;
        public int m_MaxBitrate;
        public ShortProviderID[] m_ShortProviderIDs;
    }
}
