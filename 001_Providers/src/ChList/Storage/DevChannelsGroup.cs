using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList.Storage
{
    public class DevChannelsGroup
    {
        public DevChannelsGroup(uint devID, ChannelsStorage owner) { }
        public DevChannelsGroup(uint devID, ChannelsStorage owner, List<Channel> channels) { }
        public uint DevID;
        public int Count;
        public List<Channel> _Channels;
        public List<Channel> Channels;
        public bool UpdateChannelIDAfterPmt(ChannelID oldID, Channel newEngineChannel, ref bool needUpdateID, ref bool needTotalRefresh, ref Channel oldCurrent) { throw new NotImplementedException(); }
        public Channel FindChannel(ChannelID id) { throw new NotImplementedException(); }
        public Channel GetChannelForEpgEvent(NewEpgEventParams p, bool atscMode) { throw new NotImplementedException(); }
        public void GetChannelsFromSameTransponder(Channel current, List<Channel> result) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public void DeleteFiles() { throw new NotImplementedException(); }
        public void Save(bool includeExt) { throw new NotImplementedException(); }
        public void Sort() { throw new NotImplementedException(); }
        public void SaveExtData() { throw new NotImplementedException(); }
        public bool Load2(string shortFileName) { throw new NotImplementedException(); }
        public void TryQuickChannelSave(Channel ch, bool includeExtFields) { throw new NotImplementedException(); }
        public void ApendNewList(List<Channel> channels) { throw new NotImplementedException(); }
        public bool ApplyChNumberStrategy(ChList.ChListOptions.EChNumberStrategy st) { throw new NotImplementedException(); }
    }
}
