/*
 * How channels may be grouped: None or one of five grouping keys.
 */
using System;
using System.Collections.Generic;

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
