using System;
using System.Collections.Generic;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;

namespace Providers
{
    public class Provider
    {
        public ShortProviderID GetShortProviderID() { throw new NotImplementedException(); }
        public void SetDefaultChannelTreeParams(TreeParams prms) { throw new NotImplementedException(); }
        public void UpdateDynamicUrlBeforeOpenChannel(Providers.OTTBase.GetUrlBaseParams prms, Providers.OTTBase.IGetUrlBaseCommandResult result, bool b) { throw new NotImplementedException(); }
        public Providers.Satellite.CTransponderListID GetTranponderListID() { throw new NotImplementedException(); }
    }
}
