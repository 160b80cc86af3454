using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    /// <summary>
    /// One record of a .tree file: a folder (or the reserved "@root@"/"@deleted@" records) and the
    /// IDs of its channels.
    /// </summary>
    public class TreeNode
    {
        public TreeNode() { }
        public string m_Caption;
        public ChannelID[] m_IDs;
    }
}
