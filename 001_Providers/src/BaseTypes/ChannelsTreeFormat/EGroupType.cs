using System;
using System.Collections.Generic;
using Providers;

namespace BaseTypes.ChannelsTreeFormat
{
    public enum EGroupType
    {
        None,
        Tramsponder,
        SatName,
        Provider,
        ProviderName,
        NetworkName,
    }
}
