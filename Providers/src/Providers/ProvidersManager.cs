using System;
using System.Collections.Generic;
using BaseTypes;

namespace Providers
{
    /// <summary>
    /// The providers of the started devices, one per device.
    /// </summary>
    public class ProvidersManager
    {
        public static ProvidersManager _m = new ProvidersManager();

        List<Provider> m_Providers = new List<Provider>();

        /// <summary>
        /// Binds prov to its device (prov.m_DeviceID), replacing the provider that device had. The
        /// first provider added is the default one.
        /// </summary>
        public void AddProvider(Provider prov)
        {
            lock (m_Providers)
            {
                int i = m_Providers.FindIndex(p => p.m_DeviceID.Compare(prov.m_DeviceID) == 0);
                if (i < 0)
                    m_Providers.Add(prov);
                else
                    m_Providers[i] = prov;
            }
        }

        public Provider GetDefaultProvider()
        {
            lock (m_Providers)
                return m_Providers.Count > 0 ? m_Providers[0] : null;
        }

        public Provider FindProviderForDeviceID(DeviceID id)
        {
            lock (m_Providers)
                return m_Providers.Find(p => p.m_DeviceID.Compare(id) == 0);
        }

        /// <summary>
        /// Caption of the provider with this scan point; one no started device has gets its tuner
        /// type and device number, e.g. "DVB_S 0x10".
        /// </summary>
        public static string stGetProviderCaptionByShortProviderID(ShortProviderID id)
        {
            Provider prov = _m == null ? null : _m.FindProviderForDeviceID(id.m_DeviceID);
            if (prov != null && id.IsSameProviderID(prov.GetShortProviderID()) && !string.IsNullOrEmpty(prov.m_Caption))
                return prov.m_Caption;
            return string.Format("{0} 0x{1:X}", id.m_TunerType, id.m_DeviceID.All);
        }
    }
}
