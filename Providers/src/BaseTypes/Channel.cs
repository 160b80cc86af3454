using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// One channel of the channel database: its ID, what the user sees (caption, number) and the
    /// tuning parameters of its transponder.
    /// </summary>
    public class Channel
    {
        public ChannelID m_ID;
        public string m_Caption = "";
        public int m_ChannelNumber;
        /// <summary>Number the source (scan, list) gave the channel; 0 when none.</summary>
        public ushort m_OrigenalChannelNumber;
        public int m_TempPositionInTree;
        public int m_IndexInSourceList;
        /// <summary>How often the channel was opened (popularity).</summary>
        public int m_ChCounter;
        public ETunerTypes m_TunerType;
        public int m_Frequency;
        public int m_SymbolRate;
        public bool m_IsVertPol;
        public DvbModulationPack m_DvbModulationPack;
        public S2ExtParams m_S2Ext;
        public int m_Lnb;
        /// <summary>Orbital position of a satellite channel, in tenths of a degree.</summary>
        public int m_Position;
        public string m_Url = "";
        public string m_ProviderName = "";
        public string m_NetworkName = "";
        public EChFlags m_Flags;
        public EScannerTag m_ScannerTag;
        public EUserChangedFlags m_UserChangedFlags;
        public List<AdditionLink> m_AdditionLinks;
        /// <summary>Seconds since 2000-01-01 UTC of the import that added the channel.</summary>
        public int m_ImportTime;
        public string m_LogoFileNameCache;

        public EImageIndex GetImageIndex()
        {
            bool crypted = (m_Flags & EChFlags.Crypted) != 0;
            switch (GetChannelType())
            {
                case EChannelType.Radio:
                    return crypted ? EImageIndex.RadioCrypted : EImageIndex.RadioFree;
                case EChannelType.Other:
                    return EImageIndex.Data;
            }
            return crypted ? EImageIndex.VideoCrypted : EImageIndex.VideoFree;
        }

        public EChannelType GetChannelType()
        {
            if ((m_Flags & EChFlags.Data) != 0)
                return EChannelType.Other;
            if ((m_Flags & EChFlags.Radio) != 0)
                return EChannelType.Radio;
            return EChannelType.TV;
        }

        public Channel CloneMe()
        {
            Channel ch = (Channel)MemberwiseClone();
            if (m_AdditionLinks != null)
            {
                ch.m_AdditionLinks = new List<AdditionLink>();
                foreach (var al in m_AdditionLinks)
                    ch.m_AdditionLinks.Add(new AdditionLink() { m_Url = al.m_Url });
            }
            return ch;
        }

        /// <summary>
        /// A name that says nothing: empty, blanks only, or the "{Empty name}" placeholder.
        /// </summary>
        public static bool IsEmptyName(string s)
        {
            return s == null || s.Trim().Length == 0 || s == "{Empty name}";
        }

        /// <summary>
        /// Takes the tuning and stream parameters of a freshly scanned copy of this channel.
        /// Caption and number stay (the caller and the numbering strategy decide them); an import
        /// also takes the source's order and number.
        /// </summary>
        public void UpdateParametersFromScannedChannel(Channel src, bool isImport)
        {
            m_TunerType = src.m_TunerType;
            m_Frequency = src.m_Frequency;
            m_SymbolRate = src.m_SymbolRate;
            m_IsVertPol = src.m_IsVertPol;
            m_DvbModulationPack = src.m_DvbModulationPack;
            m_S2Ext = src.m_S2Ext;
            m_Lnb = src.m_Lnb;
            m_Position = src.m_Position;
            m_Url = src.m_Url;
            m_ProviderName = src.m_ProviderName;
            m_NetworkName = src.m_NetworkName;
            m_Flags = (m_Flags & EChFlags.LostedExtFieldsInEngine) | (src.m_Flags & ~EChFlags.LostedExtFieldsInEngine);
            if (isImport)
            {
                m_IndexInSourceList = src.m_IndexInSourceList;
                m_OrigenalChannelNumber = src.m_OrigenalChannelNumber;
            }
        }

        public bool IsUserChangedFlag(EUserChangedFlags f)
        {
            return (m_UserChangedFlags & f) != 0;
        }

        public void SetFlag(EChFlags f, bool v)
        {
            if (v)
                m_Flags |= f;
            else
                m_Flags &= ~f;
        }

        /// <summary>
        /// Result of the last import for this channel.
        /// </summary>
        public enum EScannerTag
        {
            Unknow,
            Lost,
            Updated,
            New,
        }
    }
}
