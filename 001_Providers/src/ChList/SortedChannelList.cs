using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    public class SortedChannelList
    {
        public List<Channel> Channels;
        public void Sort() { throw new NotImplementedException(); }
        public Channel FindAndRemoveChannelForUpdate(ChannelID id) { throw new NotImplementedException(); }
    }
}
