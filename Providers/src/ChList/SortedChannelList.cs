using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    /// <summary>
    /// The channels a rescan may update, sorted by ID so each scanned channel finds its old copy
    /// by binary search.
    /// </summary>
    public class SortedChannelList
    {
        public List<Channel> Channels = new List<Channel>();

        public void Sort()
        {
            Channels.Sort((a, b) => a.m_ID.CompareIDstrict(b.m_ID));
        }

        public Channel FindAndRemoveChannelForUpdate(ChannelID id)
        {
            int lo = 0, hi = Channels.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                int c = Channels[mid].m_ID.CompareIDstrict(id);
                if (c == 0)
                {
                    Channel ch = Channels[mid];
                    Channels.RemoveAt(mid);
                    return ch;
                }
                if (c < 0)
                    lo = mid + 1;
                else
                    hi = mid - 1;
            }
            return null;
        }
    }
}
