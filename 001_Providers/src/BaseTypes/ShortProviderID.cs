using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct ShortProviderID
    {
        public ShortProviderID(Channel ch) { throw new NotImplementedException(); }
        public ETunerTypes m_TunerType;
        public DeviceID m_DeviceID;
        public int m_Lnb;
        public int m_Position;
        public bool IsSameProviderID(Channel ch) { throw new NotImplementedException(); }
        public bool IsSameProviderID(ShortProviderID id) { throw new NotImplementedException(); }
    }
}
