using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    public class CDeletedChannels
    {
        public CDeletedChannels() { }
        public bool IsDeleted(ChannelID id) { throw new NotImplementedException(); }
        public void Assign(CDeletedChannels src) { throw new NotImplementedException(); }
        public ChannelID[] ToArray() { throw new NotImplementedException(); }
        public void FromArray(ChannelID[] ids) { throw new NotImplementedException(); }
        public bool Undelete(List<Channel> channels) { throw new NotImplementedException(); }
        public bool Undelete(List<Node> nodes) { throw new NotImplementedException(); }
        public void Delete(List<ChannelID> ids) { throw new NotImplementedException(); }
    }
}
