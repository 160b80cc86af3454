/*
 * Keeps the IDs of deleted channels in a list that is searched linearly, two IDs matching when
 * CompareIDstrict returns 0. Delete adds only IDs not already present, the Undelete overloads
 * remove IDs and report whether any was there, and ToArray, FromArray and Assign save, restore or
 * copy the whole set.
 */
using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    /// <summary>
    /// IDs of the channels the user deleted from a tree, so a refill leaves them out.
    /// </summary>
    public class CDeletedChannels
    {
        private List<ChannelID> m_IDs = new List<ChannelID>();

        public CDeletedChannels() { }

        public bool IsDeleted(ChannelID id)
        {
            return IndexOf(id) >= 0;
        }

        private int IndexOf(ChannelID id)
        {
            for (int i = 0; i < m_IDs.Count; ++i)
            {
                // Stops at the first match, so only the earliest equal ID's index is returned.
                if (m_IDs[i].CompareIDstrict(id) == 0)
                    return i;
            }
            return -1;
        }

        public void Assign(CDeletedChannels src)
        {
            // A new list is built, so later changes to either object's list do not reach the
            // other.
            m_IDs = new List<ChannelID>(src.m_IDs);
        }

        public ChannelID[] ToArray()
        {
            return m_IDs.ToArray();
        }

        public void FromArray(ChannelID[] ids)
        {
            // A null array leaves the set empty rather than null.
            m_IDs = ids == null ? new List<ChannelID>() : new List<ChannelID>(ids);
        }

        /// <summary>
        /// Takes the channels off the deleted set; true when any was on it.
        /// </summary>
        public bool Undelete(List<Channel> channels)
        {
            bool changed = false;
            foreach (Channel ch in channels)
                changed |= Remove(ch.m_ID);
            return changed;
        }

        public bool Undelete(List<Node> nodes)
        {
            bool changed = false;
            foreach (Node n in nodes)
            {
                // Only channel nodes count; folder and link nodes are skipped, and folders'
                // children are not visited.
                if (n.Type == Node.EType.Channel)
                    changed |= Remove(n.Channel.m_ID);
            }
            return changed;
        }

        private bool Remove(ChannelID id)
        {
            int i = IndexOf(id);
            if (i < 0)
                return false;
            m_IDs.RemoveAt(i);
            return true;
        }

        public void Delete(List<ChannelID> ids)
        {
            foreach (ChannelID id in ids)
            {
                if (IndexOf(id) < 0)
                    m_IDs.Add(id);
            }
        }
    }
}
