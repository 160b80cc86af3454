/*
 * Sublist scopes: current channel list, transponder, device ID, radio and TV, or all.
 */
using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    public enum ESubListType
    {
        CurrentChannelList,
        Transponder,
        ForDeviceID,
        RadioAndTV,
        All,
    }
}
