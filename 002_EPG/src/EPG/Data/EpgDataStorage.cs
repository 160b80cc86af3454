using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class EpgDataStorage
    {
        public EpgDataStorage() { }
        public event EpgDataChangedEventHandler DataChangedEvent;
        public event EpgChannelChangedEventHandler ChannelChangedEvent;
        public static EpgDataStorage MakeDemo() { throw new NotImplementedException(); }
        public void GetListCopy(List<EpgChannel> list) { throw new NotImplementedException(); }
        public EpgChannel FindGlobal(ChannelID id) { throw new NotImplementedException(); }
        public int GetTotalChannelsCount() { throw new NotImplementedException(); }
        public void Unload() { throw new NotImplementedException(); }
        public EpgChannel CurrentEpgChannel;
        public void Dispose() { throw new NotImplementedException(); }
        public ChList.Storage.DevChannelsGroup CreateFakeChListForEpgList(List<ImportEpgChannel> channels, ChList.ChannelList fakeList) { throw new NotImplementedException(); }
        public void ImportList(List<ImportEpgChannel> channels, DeviceID devID, ChList.Storage.DevChannelsGroup group) { throw new NotImplementedException(); }
        public Dictionary<uint, int> GetLanguageList2(List<EpgChannel> channels) { throw new NotImplementedException(); }
        public int GetTotalEventsCount() { throw new NotImplementedException(); }
    }
}
