using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    public class TreeNode
    {
        public TreeNode() { }
        public string m_Caption;
        public ChannelID[] m_IDs;
    }
}
