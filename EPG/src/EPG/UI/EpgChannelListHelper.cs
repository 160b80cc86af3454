/*
 * Builds and maintains a display list of items of type T, made by an ICreateEPGDispChannelBase<T>,
 * for the channels chosen by an EPGChannelListHelperParams. CreateNewList must run first, because
 * it stores the parameters whose Storage every later method locks on. It then either lists every
 * stored channel sorted by caption, or walks the folder and channel nodes, optionally limited to
 * the current folder's IDs. Besides the display list it keeps a map from channel ID to item, the
 * displayed EpgChannels, and a record of every offered channel with its folder and shown state.
 * GetOrCreateItem uses that record to insert a channel skipped at build time next to its
 * neighbours.
 */
using System;
using System.Collections.Generic;
using BaseTypes;
using EPG.Data;


namespace EPG.UI
{
    /// <summary>
    /// Acts as its own ChannelID comparer, so both sorted dictionaries order and match keys through
    /// CompareIDes.
    /// </summary>
    public class EpgChannelListHelper<T, TList> : IComparer<ChannelID>
        where T : class
        where TList : class, IList<T>, new()
    {
        public int Compare(BaseTypes.ChannelID x, BaseTypes.ChannelID y)
        {
            return x.CompareIDes(y);
        }

        /// <summary>
        /// Exposes the live display list; CreateNewList clears and refills it, and GetOrCreateItem
        /// inserts into it.
        /// </summary>
        public TList Channels { get { return m_Channels; } }
        private TList m_Channels = new TList();
        /// <summary>
        /// Whether the first shown channel of a folder gets a separate caption item; set once in
        /// the constructor.
        /// </summary>
        private bool m_bCreateFolderItem;
        /// <summary>
        /// Whether that caption item also stands for its channel instead of an extra channel item;
        /// set by each CreateNewList call.
        /// </summary>
        private bool m_bFolderAsChanell;
        private EPGChannelListHelperParams m_ListParams;

        /// <summary>
        /// Maps a channel ID to the item that represents it, which is the caption item when the
        /// folder stands for its channel.
        /// </summary>
        SortedDictionary<BaseTypes.ChannelID, T> m_ChannelID2RenderData;
        /// <summary>
        /// Used as a set of allowed IDs: empty means no filter, otherwise channels outside it are
        /// not displayed.
        /// </summary>
        SortedDictionary<BaseTypes.ChannelID, int> m_NodesInCurrentFolder;
        /// <summary>
        /// Displayed channels in the order they were added; items inserted later by GetOrCreateItem
        /// are appended here even though they sit mid-list in the display.
        /// </summary>
        private List<EpgChannel> m_EpgChannelList = new List<EPG.Data.EpgChannel>();
        /// <summary>
        /// One entry per channel offered in node mode, in node order, including filtered or
        /// unavailable ones; in all-from-storage mode only null placeholders are added.
        /// </summary>
        private List<AllChannelsItem> m_AllChannels = new List<AllChannelsItem>();
        private IEpgChannelComparerByID m_pEpgChannelComparerByID = new IEpgChannelComparerByID();

        /// <summary>
        /// Remembers an offered channel with its folder caption; InEpgList turns true once an item
        /// for it is in the display list.
        /// </summary>
        private sealed class AllChannelsItem
        {
            public BaseTypes.Channel Channel;
            public string Folder;
            public bool InEpgList;

            public AllChannelsItem(BaseTypes.Channel c, string f)
            {
                Channel = c;
                Folder = f;
            }
        }

        /// <summary>
        /// Orders EpgChannels by the ID of their original channel using CompareIDes.
        /// </summary>
        public class IEpgChannelComparerByID : IComparer<EpgChannel>
        {
            public virtual int Compare(EpgChannel ch1, EpgChannel ch2)
            {
                return ch1.OrigenalChannel.m_ID.CompareIDes(ch2.OrigenalChannel.m_ID);
            }
        }

        private ICreateEPGDispChannelBase<T> m_pItemCreater;
        public EpgChannelListHelper(ICreateEPGDispChannelBase<T> creater, bool bCreateFolderItem)
        {
            m_bCreateFolderItem = bCreateFolderItem;
            // Passing this makes both dictionaries compare keys with CompareIDes.
            m_ChannelID2RenderData = new SortedDictionary<BaseTypes.ChannelID, T>(this);
            m_NodesInCurrentFolder = new SortedDictionary<BaseTypes.ChannelID, int>(this);
            m_pItemCreater = creater;
        }

        /// <summary>
        /// Records the channel and, if it passes the filter and has data, creates its items;
        /// is_folder_created is shared by one folder's channels so only its first displayed channel
        /// can carry the caption. Example, folder News with A and B and folder items on:
        /// folder-as-channel off gives [caption(A), A, B], on gives [caption(A) standing for A, B];
        /// with folder items off it gives [A with caption, B].
        /// </summary>
        private void AddChannelToList(BaseTypes.Channel channel, string folder_name,
            bool folderAsChanell, ref bool is_folder_created)
        {
            BaseTypes.ChannelID cID = channel.m_ID;
            var item = new AllChannelsItem(channel, folder_name);
            // Recorded before filtering so GetOrCreateItem can later place channels that were
            // skipped here.
            m_AllChannels.Add(item);

            if (m_NodesInCurrentFolder.Count > 0 && !m_NodesInCurrentFolder.ContainsKey(cID))
                return;

            lock (m_ListParams.Storage)
            {
                EPG.Data.EpgChannel epgChannel = m_ListParams.Storage.FindGlobal(cID);
                // A channel without stored data is still shown when IsGoodForArchiveTimeLine
                // accepts it, wrapped in a fresh EpgChannel.
                if (epgChannel == null && EpgChannel.IsGoodForArchiveTimeLine(channel))
                {
                    epgChannel = new EpgChannel(channel, null);
                }
                if (epgChannel != null)
                {
                    T channelItemRender = default(T);
                    bool bFolderCreated = false;
                    if (!is_folder_created)
                    {
                        if (m_bCreateFolderItem)
                        {
                            channelItemRender = m_pItemCreater.ICreateEPGDispChannelBase_Create(epgChannel, folder_name, m_ListParams.Tag);
                            m_Channels.Add(channelItemRender);
                            bFolderCreated = true;
                            // The caption has been used, so a channel item created below gets
                            // none.
                            folder_name = null;
                        }
                        is_folder_created = true;
                    }
                    else
                    {
                        // Later channels of the same folder never repeat the caption.
                        folder_name = null;
                    }
                    // Skipped only when a caption item was just created and stands for the
                    // channel; channelItemRender then already holds that caption item for the map.
                    if (!bFolderCreated || !folderAsChanell)
                    {
                        channelItemRender = m_pItemCreater.ICreateEPGDispChannelBase_Create(epgChannel, folder_name, m_ListParams.Tag);
                        m_Channels.Add(channelItemRender);
                    }
                    m_ChannelID2RenderData[epgChannel.OrigenalChannel.m_ID] = channelItemRender;
                    m_EpgChannelList.Add(epgChannel);
                    item.InEpgList = true;
                }
            }
        }

        /// <summary>
        /// Culture-sensitive comparison of the original channel captions, used to sort the
        /// all-from-storage list.
        /// </summary>
        private int CompageNameOfChannels(EpgChannel x, EpgChannel y)
        {
            return x.OrigenalChannel.m_Caption.CompareTo(y.OrigenalChannel.m_Caption);
        }

        /// <summary>
        /// Lists every channel of a storage copy sorted by caption, without folder captions; it
        /// locks m_ListParams.Storage, which CreateNewList has just set to _params.
        /// </summary>
        private void ImportAllEpgMagazine(EPGChannelListHelperParams _params)
        {

            lock (m_ListParams.Storage)
            {
                List<EpgChannel> epgChannelList = new List<EpgChannel>();
                _params.Storage.GetListCopy(epgChannelList);
                epgChannelList.Sort(CompageNameOfChannels);
                foreach (EpgChannel ch in epgChannelList)
                {
                    m_AllChannels.Add(null);
                    T channelItemRender = m_pItemCreater.ICreateEPGDispChannelBase_Create(ch, null, m_ListParams.Tag);
                    m_Channels.Add(channelItemRender);
                    m_ChannelID2RenderData[ch.OrigenalChannel.m_ID] = channelItemRender;
                    m_EpgChannelList.Add(ch);
                }
            }
        }


        /// <summary>
        /// Tells whether these parameters would yield any channel by probing storage with
        /// FindGlobal in the same three modes, returning on the first hit; in current-folder mode
        /// only the listed IDs are checked, not the nodes.
        /// </summary>
        public bool IsChannelPresent(EPGChannelListHelperParams _params)
        {
            if (_params.ChannelsFilter == EChannelsFilter.AllFromFromMgazine)
            {
                return (_params.Storage.GetTotalChannelsCount() > 0) ? true : false;
            }
            else if (_params.ChannelsFilter == EChannelsFilter.CurrentFolder)
            {
                foreach (ChannelID chID in _params.ChannelsInCurrentFolder)
                {
                    if (_params.Storage.FindGlobal(chID) != null)
                        return true;
                }
            }
            else
            {
                for (int i = 0; i < _params.Nodes.Count; i++)
                {
                    if (_params.Nodes[i] is EPGChannelListHelperParams.Folder)
                    {
                        EPGChannelListHelperParams.Folder f = _params.Nodes[i] as EPGChannelListHelperParams.Folder;
                        for (int j = 0; j < f.Channels.Count; j++)
                        {
                            if (_params.Storage.FindGlobal(f.Channels[j].m_ID) != null)
                                return true;
                        }
                    }
                    else
                    {
                        if (_params.Storage.FindGlobal(((BaseTypes.Channel)_params.Nodes[i]).m_ID) != null)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resets every list and map and rebuilds the display from scratch, always returning true;
        /// it must run before GetOrCreateItem, Find or GetChannelNumberOrPosition, which read
        /// m_ListParams.
        /// </summary>
        public bool CreateNewList(EPGChannelListHelperParams _params, bool folderAsChanell)
        {
            m_ListParams = _params;
            m_bFolderAsChanell = folderAsChanell;

            m_Channels.Clear();
            m_AllChannels.Clear();

            bool bTreeViewMode = true;
            m_NodesInCurrentFolder.Clear();
            m_EpgChannelList.Clear();
            m_ChannelID2RenderData.Clear();

            if (_params.ChannelsFilter == EChannelsFilter.AllFromFromMgazine)
            {
                ImportAllEpgMagazine(_params);
            }

            else
            {
                if (_params.ChannelsFilter == EChannelsFilter.CurrentFolder)
                {
                    // Duplicate IDs are ignored; the stored value 1 is only a marker.
                    foreach (ChannelID iCh in _params.ChannelsInCurrentFolder)
                    {
                        if (!m_NodesInCurrentFolder.ContainsKey(iCh))
                            m_NodesInCurrentFolder[iCh] = 1;
                    }
                }

                int nChannelsCounter = 0;
                for (int i = 0; i < _params.Nodes.Count; i++)
                {
                    // Reset per folder so each folder starts its own caption handling.
                    bool bFolderCreated = false;
                    if (_params.Nodes[i] is EPGChannelListHelperParams.Folder)
                    {
                        EPGChannelListHelperParams.Folder f = (EPGChannelListHelperParams.Folder)_params.Nodes[i];

                        for (int j = 0; j < f.Channels.Count; j++)
                        {
                            AddChannelToList(f.Channels[j], f.Caption, folderAsChanell, ref bFolderCreated);
                            if (bFolderCreated)
                                bTreeViewMode = false;
                            nChannelsCounter++;
                        }
                    }
                    else
                    {
                        // Loose channels use the caption " " and share bTreeViewMode as their
                        // created flag; it starts true, so a loose channel is treated as a
                        // folder's first only right after a folder has displayed a channel and
                        // cleared it.
                        AddChannelToList((BaseTypes.Channel)_params.Nodes[i], " ", folderAsChanell, ref bTreeViewMode);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the mapped item, or default(T) when the channel is not displayed.
        /// </summary>
        public T GetByEpgChannelID(BaseTypes.ChannelID chID)
        {
            T hChannel = default(T);
            if (!m_ChannelID2RenderData.TryGetValue(chID, out hChannel))
            {
                return default(T);
            }
            return hChannel;

        }

        /// <summary>
        /// Returns the internal list itself, so callers see later additions and any change they
        /// make affects Find.
        /// </summary>
        public List<EpgChannel> GetChannelDataList()
        {
            return this.m_EpgChannelList;
        }

        /// <summary>
        /// Returns the existing item, or creates one for a channel offered at build time but not
        /// shown and inserts it where it would have stood. It returns default(T) when the filter
        /// excludes the channel, it was never offered, storage has no data for it, or any exception
        /// occurs; all of it runs under the storage lock.
        /// </summary>
        public T GetOrCreateItem(BaseTypes.ChannelID id, object param)
        {
            lock (m_ListParams.Storage)
            {
                try
                {
                    T item = GetByEpgChannelID(id);
                    if (item != null)
                        return item;

                    if (m_NodesInCurrentFolder.Count > 0 && !m_NodesInCurrentFolder.ContainsKey(id))
                        return default(T);

                    int index = -1;
                    for (int i = 0; i < m_AllChannels.Count; i++)
                        if (m_AllChannels[i].Channel.m_ID.CompareIDes(id) == 0)
                        {
                            index = i;
                            break;
                        }

                    if (index < 0)
                        return default(T);
                    // есть -> вставить после предыдущего с этим же названием папки (в списке дисплея)
                    //      или после предыдущего с другим названием папки или последним предыдущим

                    string folder = m_AllChannels[index].Folder;

                    // Finds the nearest earlier displayed channel; the new item goes right after
                    // its item, or at 0 when there is none.
                    int ii = index - 1;
                    int startIndex = 0;
                    for (; ii >= 0; ii--)
                    {
                        if (m_AllChannels[ii].InEpgList)
                        {
                            T t = GetByEpgChannelID(m_AllChannels[ii].Channel.m_ID);
                            startIndex = m_Channels.IndexOf(t) + 1;
                            break;
                        }
                    }

                    // Looks ahead only within the same folder for the next displayed channel,
                    // whose display index becomes end.
                    int ii2 = index + 1;
                    int end = -1;
                    for (; ii2 < m_AllChannels.Count && m_AllChannels[ii2].Folder == folder; ii2++)
                    {
                        if (m_AllChannels[ii2].InEpgList)
                        {
                            T t = GetByEpgChannelID(m_AllChannels[ii2].Channel.m_ID);
                            end = m_Channels.IndexOf(t);
                            break;
                        }
                    }
                    // Decides whether the new item must show the folder caption. Example: A and B
                    // offered in News, C in Sport, only A shown. For B the earlier shown A shares
                    // the folder, so no caption and B goes after A; for C the earlier shown B is
                    // in another folder, so the caption is added.
                    bool bAddFolder = true;

                    // With no earlier displayed channel, a shown later one of the same folder
                    // means inserting before it without a caption, because the loop stopped on
                    // that same-folder entry.
                    if (ii < 0)
                    {
                        if (end >= 0)
                        {
                            startIndex = end;
                            bAddFolder = (ii2 >= m_AllChannels.Count || m_AllChannels[ii2].Folder != folder);
                        }
                    }
                    else
                    {
                        // If the previous folder differs but a same-folder channel is already
                        // shown further on, the new item goes before it and no caption is added.
                        bAddFolder = (m_AllChannels[ii].Folder != folder);
                        if (bAddFolder && end >= 0 && (ii2 < m_AllChannels.Count && m_AllChannels[ii2].Folder == folder))
                        {
                            startIndex = end;
                            bAddFolder = false;
                        }
                    }

                    // Here only channels with stored data are added, unlike at build time.
                    EpgChannel epgChannel = m_ListParams.Storage.FindGlobal(id);
                    if (epgChannel == null)
                        return default(T);
                    // As at build time: a separate caption item only with folder items on and not
                    // standing for the channel; otherwise the channel item carries the caption.
                    bool bFolderItem = bAddFolder && m_bCreateFolderItem && !m_bFolderAsChanell;
                    if (bFolderItem)
                    {
                        T channelItemRender2 = m_pItemCreater.ICreateEPGDispChannelBase_Create(epgChannel, folder, param);
                        m_Channels.Insert(startIndex, channelItemRender2);
                        startIndex++;
                    }
                    // The creator tag here is param, not m_ListParams.Tag.
                    T channelItemRender = m_pItemCreater.ICreateEPGDispChannelBase_Create(epgChannel, bAddFolder && !bFolderItem ? folder : null, param);
                    m_Channels.Insert(startIndex, channelItemRender);

                    // Marking the channel shown lets later calls use it as a neighbour.
                    m_ChannelID2RenderData[epgChannel.OrigenalChannel.m_ID] = channelItemRender;
                    m_EpgChannelList.Add(epgChannel);
                    m_AllChannels[index].InEpgList = true;
                    return channelItemRender;
                }
                catch
                {
                    // Any failure during lookup or creation yields default(T); the lock is
                    // released on return.
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Searches the caption and description of each event's default text for lngID, resuming
        /// after the event at utcLastTime on channel and continuing through later displayed
        /// channels. It returns the first hit's channel ID and UTC time, never wraps to earlier
        /// channels, and starts at the very beginning for a null or undisplayed channel.
        /// </summary>
        public bool Find(string text, bool ignoreCase, EpgChannel channel, DateTime utcLastTime, out BaseTypes.ChannelID resultID, out DateTime resultTime, LanguageID lngID)
        {
            resultID = new BaseTypes.ChannelID();
            resultTime = DateTime.MinValue;

            lock (m_ListParams.Storage)
            {
                int nChannelBeginIndex = 0;
                int nEventBeginIndex = 0;
                if (channel != null)
                {
                    nChannelBeginIndex = m_EpgChannelList.IndexOf(channel);
                    if (nChannelBeginIndex >= 0)
                    {
                        // Skipping the found event lets a repeat call with the last result move to
                        // the next match; if no event is found the channel is searched from its
                        // start.
                        nEventBeginIndex = channel.Events.FindEventForTime(utcLastTime);
                        if (nEventBeginIndex >= 0)
                            nEventBeginIndex++;
                        else
                            nEventBeginIndex = 0;
                    }
                    else
                        nChannelBeginIndex = 0;
                }
                // Current-culture comparison, case-insensitive when ignoreCase is set.
                StringComparison StringComparasionMode = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
                for (int iChannel = nChannelBeginIndex; iChannel < m_EpgChannelList.Count; iChannel++)
                {
                    EpgChannel epgChannel = m_EpgChannelList[iChannel];
                    EpgEventList events = epgChannel.Events;
                    for (int iEvent = nEventBeginIndex; iEvent < events.Count; iEvent++)
                    {
                        EpgEventText t = events[iEvent].GetDefaultEpgText(lngID);
                        if ((t.Caption.IndexOf(text, StringComparasionMode) >= 0) || (t.Description.IndexOf(text, StringComparasionMode) >= 0))
                        {
                            resultTime = events[iEvent].UtcTime;
                            resultID = epgChannel.OrigenalChannel.m_ID;

                            return true;
                        }
                    }
                    // Channels after the starting one are searched from their first event.
                    nEventBeginIndex = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the number as decimal text only when the mode has the Number flag and the number
        /// is positive, otherwise an empty string; e.g. number 12 gives "12", number 0 gives "".
        /// </summary>
        internal string GetChannelNumberOrPosition(EpgChannel channel)
        {
            if (channel != null)
            {
                EChannelNumberMode chMode = m_ListParams.ChannelNumberMode;
                EChannelNumberMode modeNumber = chMode & EChannelNumberMode.Number;

                if ((modeNumber != 0) && (channel.OrigenalChannel.m_ChannelNumber > 0))
                    return string.Format("{0}", channel.OrigenalChannel.m_ChannelNumber);
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }
    }

}
