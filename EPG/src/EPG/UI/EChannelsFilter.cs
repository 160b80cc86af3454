/*
 * Filter choosing the channels a view lists: AllFromFromMgazine, CurrentFolder or
 * CurrentChannelList.
 */
using System;
using System.Collections.Generic;

namespace EPG.UI
{
    public enum EChannelsFilter
    {
        AllFromFromMgazine,
        CurrentFolder,
        CurrentChannelList,
    }
}
