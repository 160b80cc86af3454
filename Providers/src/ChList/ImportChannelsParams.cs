using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    /// <summary>
    /// One import of scanned channels (ChannelList.ImportChannels).
    /// </summary>
    public class ImportChannelsParams
    {
        /// <summary>Provider that scanned; null takes the scan points from the channels.</summary>
        public Providers.Provider Provider;
        public List<Channel> Channels = new List<Channel>();
        public List<ShortProviderID> m_ScanPoints = new List<ShortProviderID>();
        public List<uint> m_DevIDList = new List<uint>();
    }
}
