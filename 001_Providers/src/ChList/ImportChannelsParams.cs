using System;
using System.Collections.Generic;
using BaseTypes;
using Providers;

namespace ChList
{
    public class ImportChannelsParams
    {
        public Providers.Provider Provider;
        public List<Channel> Channels;
        public List<ShortProviderID> m_ScanPoints;
        public List<uint> m_DevIDList;
    }
}
