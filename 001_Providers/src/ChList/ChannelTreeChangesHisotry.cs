using System;
using System.Collections.Generic;

namespace ChList
{
    public class ChannelTreeChangesHisotry
    {
        public ChannelTreeChangesHisotry(ChannelTree tree) { }
        public void BeforeChanges() { throw new NotImplementedException(); }
        public void AfterChanges(bool changesResult) { throw new NotImplementedException(); }
    }
}
