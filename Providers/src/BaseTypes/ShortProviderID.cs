using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// A scan point: the device, and for satellites the LNB and orbital position, a channel was
    /// found on.
    /// </summary>
    public struct ShortProviderID
    {
        public ShortProviderID(Channel ch)
        {
            m_TunerType = ch.m_TunerType;
            m_DeviceID = ch.m_ID.m_DevID;
            m_Lnb = ch.m_Lnb;
            m_Position = ch.m_Position;
        }

        public ETunerTypes m_TunerType;
        public DeviceID m_DeviceID;
        public int m_Lnb;
        public int m_Position;

        public bool IsSameProviderID(Channel ch)
        {
            return IsSameProviderID(new ShortProviderID(ch));
        }

        public bool IsSameProviderID(ShortProviderID id)
        {
            return m_DeviceID.Compare(id.m_DeviceID) == 0 && m_Lnb == id.m_Lnb && m_Position == id.m_Position;
        }
    }
}
