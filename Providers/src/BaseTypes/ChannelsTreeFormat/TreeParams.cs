using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    /// <summary>
    /// Settings of one channel tree, saved at the head of its .tree file.
    /// </summary>
    public class TreeParams
    {
        public TreeParams() { }

        public TreeParams(TreeParams src)
        {
            m_Caption = src.m_Caption;
            m_FileName = src.m_FileName;
            m_bTV = src.m_bTV;
            m_bRadio = src.m_bRadio;
            m_bOther = src.m_bOther;
            m_SortType = src.m_SortType;
            m_GroupType = src.m_GroupType;
            m_ChannelNumberMode = src.m_ChannelNumberMode;
            m_bCompactStyle = src.m_bCompactStyle;
            m_bIsPossibleChannelsInRootInGroupMode = src.m_bIsPossibleChannelsInRootInGroupMode;
            m_MinBitrate = src.m_MinBitrate;
            m_MaxBitrate = src.m_MaxBitrate;
            m_ShortProviderIDs = src.m_ShortProviderIDs == null ? null : (ShortProviderID[])src.m_ShortProviderIDs.Clone();
        }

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
        /// <summary>Bitrate filter of online channels in kbit/s; 0 means no limit.</summary>
        public int m_MinBitrate;
        public int m_MaxBitrate;
        /// <summary>Scan points whose channels the tree takes; null means none.</summary>
        public ShortProviderID[] m_ShortProviderIDs;
    }
}
