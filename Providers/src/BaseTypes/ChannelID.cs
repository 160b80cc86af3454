using System;
using System.Collections.Generic;
using System.Globalization;

namespace BaseTypes
{
    /// <summary>
    /// A channel's ID: the device it is received on, its transponder and its service ID (SID).
    /// The default value is the empty ID.
    /// </summary>
    public struct ChannelID
    {
        private const string TextPrefix = "CHID:";

        public DeviceID m_DevID;
        public ulong m_TransponderID;
        public ushort m_SID;

        /// <summary>
        /// Compares the service (transponder, then SID) and ignores the device, so the same
        /// service received on two devices compares equal.
        /// </summary>
        public int CompareIDes(ChannelID other)
        {
            int r = m_TransponderID.CompareTo(other.m_TransponderID);
            if (r != 0) return r;
            return m_SID.CompareTo(other.m_SID);
        }

        /// <summary>
        /// Compares device, transponder and SID; 0 only for the very same channel ID.
        /// </summary>
        public int CompareIDstrict(ChannelID other)
        {
            int r = m_DevID.Compare(other.m_DevID);
            if (r != 0) return r;
            return CompareIDes(other);
        }

        public bool IsEmpty()
        {
            return m_DevID.IsEmpty() && m_TransponderID == 0 && m_SID == 0;
        }

        /// <summary>
        /// Text form "CHID:device:transponder:sid" (hex), as copy/paste and the files use it.
        /// </summary>
        public string GetAsString()
        {
            return string.Format("{0}{1:X8}:{2:X}:{3:X}", TextPrefix, m_DevID.All, m_TransponderID, m_SID);
        }

        public void PutFromString(string s)
        {
            if (!TryParse(s, out this))
                throw new FormatException("Not a channel ID: " + s);
        }

        public static bool IsChannelID(string s)
        {
            ChannelID id;
            return TryParse(s, out id);
        }

        private static bool TryParse(string s, out ChannelID id)
        {
            id = new ChannelID();
            if (s == null || !s.StartsWith(TextPrefix, StringComparison.Ordinal))
                return false;
            string[] parts = s.Substring(TextPrefix.Length).Split(':');
            uint dev;
            ulong tr;
            ushort sid;
            if (parts.Length != 3
                || !uint.TryParse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out dev)
                || !ulong.TryParse(parts[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tr)
                || !ushort.TryParse(parts[2], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sid))
                return false;
            id.m_DevID = new DeviceID(dev);
            id.m_TransponderID = tr;
            id.m_SID = sid;
            return true;
        }
    }
}
