/*
 * Carries the inputs for building a channel list: storage to read and lock, a tag for the item
 * creator, the filter mode, the nodes and the current-folder IDs.
 */
using System.Collections.Generic;
using BaseTypes;
using EPG.Data;

namespace EPG.UI
{
    public class EPGChannelListHelperParams
    {
        public EChannelNumberMode ChannelNumberMode;

        public EpgDataStorage Storage = null;
        public object Tag = null;

        public List<ChannelID> ChannelsInCurrentFolder = new List<ChannelID>();
        /// <summary>
        /// Each entry must be a Folder or a BaseTypes.Channel; the list helper casts anything else
        /// to Channel and throws.
        /// </summary>
        public List<object> Nodes = new List<object>();

        public EChannelsFilter ChannelsFilter;
        public class Folder
        {
            public string Caption;
            public List<BaseTypes.Channel> Channels = new List<BaseTypes.Channel>();
        }
    }

}
