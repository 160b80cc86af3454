using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace Providers
{
    public class TvSourcesManager
    {
        public static TvSourcesManager _m;
        public void StartDevicesAndUpdateTuners() { throw new NotImplementedException(); }
        public void StartupInitSettingsAndUpdateProvidersIfNeed_FromStartApplication(ProvidersEngine.MyDialogOwner owner) { throw new NotImplementedException(); }
        public List<ProviderParams> FindSameDiseqTreeItems(Provider prov, ChannelID id, bool dualTunerMode) { throw new NotImplementedException(); }
        public Provider FlexyFindProviderForChannelID(ChannelID id, ETunerTypes type, TvSourceItem.EObjectFindMode mode) { throw new NotImplementedException(); }
    }
}
