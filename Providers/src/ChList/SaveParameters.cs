using System;
using System.Collections.Generic;

namespace ChList
{
    /// <summary>
    /// What ChannelList.Save writes.
    /// </summary>
    public class SaveParameters
    {
        /// <summary>Also save the channel trees that hold channels of the saved devices.</summary>
        public bool bIncludeTrees;
        /// <summary>Also save the channels' extended data (addition links).</summary>
        public bool bIncludeExt;
        /// <summary>Devices whose groups are saved; null saves every group.</summary>
        public List<uint> DevIDList = new List<uint>();
    }
}
