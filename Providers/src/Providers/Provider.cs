using System;
using System.Collections.Generic;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;

namespace Providers
{
    /// <summary>
    /// A source of channels bound to one device: its tuner type, caption and the transponder list
    /// it scans. Whoever starts the device fills the fields and hands it to
    /// ProvidersManager._m.AddProvider.
    /// </summary>
    public class Provider
    {
        public DeviceID m_DeviceID;
        public ETunerTypes m_TunerType;
        public string m_Caption = "";
        public Providers.Satellite.CTransponderListID m_TransponderListID;

        public virtual ShortProviderID GetShortProviderID()
        {
            ShortProviderID id = new ShortProviderID();
            id.m_TunerType = m_TunerType;
            id.m_DeviceID = m_DeviceID;
            return id;
        }

        /// <summary>
        /// A new tree shows this provider's channels: its scan point is the only one.
        /// </summary>
        public void SetDefaultChannelTreeParams(TreeParams prms)
        {
            prms.m_ShortProviderIDs = new ShortProviderID[] { GetShortProviderID() };
        }

        /// <summary>
        /// Providers whose stream addresses change resolve the channel's address here and report it
        /// through result. A plain provider has no such address, so it reports an empty url, which
        /// leaves the channel as it was opened.
        /// </summary>
        public virtual void UpdateDynamicUrlBeforeOpenChannel(Providers.OTTBase.GetUrlBaseParams prms, Providers.OTTBase.IGetUrlBaseCommandResult result, bool b)
        {
            if (result != null)
                result.IGetUrlBaseCommandResult_OnFinish(this, prms, "");
        }

        public Providers.Satellite.CTransponderListID GetTranponderListID()
        {
            return m_TransponderListID ?? Providers.Satellite.CTransponderListID.Empty;
        }
    }
}
