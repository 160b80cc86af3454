using System;
using System.Collections.Generic;
using BaseTypes;
using NoPCL;

namespace ChList
{
    public class ChannelList : ChList.Storage.ChannelsStorage
    {
        public static ChannelList _m;
        public static Tools.LogFile g_Log;
        public ChannelList(PclFolder path) : base(path) { }
        public static PclFolder GetDefaultChannelsPath2(PclFolder appDataFolder) { throw new NotImplementedException(); }
        public IUIChannelTree GetUiChannelTreeIfCurrent(ChannelTree tree) { throw new NotImplementedException(); }
        public bool TryQuickChannelSave(Channel ch, ChannelID oldID, bool includeExtFields) { throw new NotImplementedException(); }
    }
}
