using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct ChannelID
    {
        public DeviceID m_DevID;
        public ulong m_TransponderID;
        public ushort m_SID;
        public int CompareIDes(ChannelID other) { throw new NotImplementedException(); }
        public int CompareIDstrict(ChannelID other) { throw new NotImplementedException(); }
        public bool IsEmpty() { throw new NotImplementedException(); }
        public string GetAsString() { throw new NotImplementedException(); }
        public void PutFromString(string s) { throw new NotImplementedException(); }
        public static bool IsChannelID(string s) { throw new NotImplementedException(); }
    }
}
