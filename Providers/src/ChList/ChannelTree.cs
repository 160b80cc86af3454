/*
 * Holds one tree of channel, URL and folder nodes and builds, edits, filters and stores it. The
 * tree is built in three ways. It can be filled from a filtered channel list, where channels are
 * grouped into folders, sorted and numbered. It can be copied from another tree under a number or
 * text mask. It can be loaded from a file of captioned ID records. Edits are bracketed by
 * BeforeChanges/AfterChanges, whose nesting counter makes the outermost AfterChanges notify the
 * history once and save once if any step changed something. Most operations walk the top level and
 * one folder level through the nested enumerator, and they ask the current UI tree to redraw.
 */
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;
using ChList.File;
using NoPCL;
using Providers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ChList
{
    /// <summary>
    /// Root of the tree. It is also its own comparer, ordering nodes by m_Parameters.m_SortType at
    /// the moment of sorting. It is enumerable over the leaf nodes of the top level and of
    /// top-level folders.
    /// </summary>
    public class ChannelTree : ChList.Node, System.Collections.Generic.IComparer<Node>, System.Collections.IEnumerable
    {


        #region deleted processing
        private CDeletedChannels m_DeletedChannels = new CDeletedChannels();
        public bool IsDeleted(ChannelID id)
        {
            return m_DeletedChannels.IsDeleted(id);
        }
        #endregion deleted processing


        /// <summary>
        /// Tree settings: caption, file name, type and bitrate filters, sort and group type, and
        /// scan points. Many methods dereference it without a null check, so New, Load or CopyFrom
        /// must set it first. The masked CopyFrom sets it to null when given no tree.
        /// </summary>
        public TreeParams m_Parameters;
        /// <summary>
        /// Top-level children. The constructor also assigns this collection to the base node, so
        /// the base and this class work on the same collection.
        /// </summary>
        public NodesCollection Nodes = new NodesCollection();

        /// <summary>
        /// Short file name in the current folder used by Save and by the parameterless Load. New
        /// and SetUniqFileName set it together with m_Parameters.m_FileName, while Load sets only
        /// this field.
        /// </summary>
        protected string m_NameForSave3;
        /// <summary>
        /// Receives BeforeChanges/AfterChanges only from the outermost bracket of a nested edit.
        /// </summary>
        public ChannelTreeChangesHisotry m_History;
        public object m_SavedState;
        public IUIChannelTree m_oldParent;

        /// <summary>
        /// Equality comparer for the grouping hashtable, so group keys that differ only in letter
        /// case share one folder.
        /// </summary>
        private myCaseInsensitiveCultureComparer m_MyComparer = new myCaseInsensitiveCultureComparer();

        /// <summary>
        /// Read from the ChannelList singleton on every call, so Save and Load use whatever folder
        /// is current at that moment.
        /// </summary>
        internal PclFolder GetCurrentPath()
        {
            return ChannelList._m.CurrentPath;
        }


        /// <summary>
        /// The collection is linked to this root in both directions, and the node type is set to
        /// Root. m_Parameters stays null until New, Load or CopyFrom runs.
        /// </summary>
        public ChannelTree()
            : base("Root", "Root", null)
        {
            Nodes.Parent = this;
            base.Nodes = Nodes;
            Type = EType.Root;

            m_History = new ChannelTreeChangesHisotry(this);
        }

        #region Title

        /// <summary>
        /// Returns an empty string, never null, when there are no parameters or no caption.
        /// </summary>
        public virtual string GetTreeCaption()
        {
            if (m_Parameters == null) return "";
            if (m_Parameters.m_Caption == null) return "";
            return m_Parameters.m_Caption;
        }
        /// <summary>
        /// Does nothing while m_Parameters is null, which is why New calls it only after creating
        /// TreeParams.
        /// </summary>
        public virtual void SetTreeCaption(string s)
        {
            if (m_Parameters != null)
                m_Parameters.m_Caption = s;
        }
        #endregion

        #region BeforeAfterChanges

        /// <summary>
        /// Depth of open BeforeChanges calls. m_BeforeAfterSumResult ORs together the change flags
        /// reported by every bracket at any depth.
        /// </summary>
        private int m_BeforeAfterCouner;
        private bool m_BeforeAfterSumResult;
        /// <summary>
        /// Only the outermost call clears the accumulated flag and opens a history step; inner
        /// calls just deepen the count. Each call must be matched by AfterChanges, or the count
        /// never returns to zero and nothing is saved. Example: DeleteNodesAndInsertFromText opens
        /// depth 1, and its inner InsertFromText opens depth 2.
        /// </summary>
        internal void BeforeChanges()
        {
            if (m_BeforeAfterCouner == 0)
            {
                m_BeforeAfterSumResult = false;
                m_History.BeforeChanges();
            }

            m_BeforeAfterCouner++;
        }

        /// <summary>
        /// Example: an outer bracket reports false and an inner one reports true. The inner call
        /// drops the depth to 1 and sets the sum to true. The outer call drops it to 0, the history
        /// receives true, and Save(null) writes the file.
        /// </summary>
        internal void AfterChanges(bool changes_result)
        {
            if (m_BeforeAfterCouner > 0)
            {
                m_BeforeAfterSumResult |= changes_result;
                m_BeforeAfterCouner--;
            }

            // Depth zero means the outermost bracket has closed. The tree is saved only here, once
            // per nested edit, and only when some bracket reported a change.
            if (m_BeforeAfterCouner == 0)
            {
                m_History.AfterChanges(m_BeforeAfterSumResult);

                if (m_BeforeAfterSumResult)
                    Save(null);
            }
        }


        #endregion BeforeAfterChanges

        /// <summary>
        /// Recursively copies sr_nodes into dst_nodes as new nodes whose source is the original
        /// node. There are three modes: a numeric mask (nMask nonzero) keeps channels whose number
        /// starts with its digits; otherwise a text mask keeps caption or number-prefix matches;
        /// with neither mask everything is copied. strictNode is passed by ref through the whole
        /// recursion and keeps the first exact match found anywhere.
        /// </summary>
        private void CopyFromR(NodesCollection dst_nodes, NodesCollection sr_nodes, int nMask, string sMask, ref Node strictNode)
        {
            // Number of decimal digits of the mask minus one, e.g. nMask 12 gives (int)Log10(12) =
            // 1.
            int nMaskSz = nMask == 0 ? 0 : (int)Math.Log10(nMask);

            for (int i = 0; i < sr_nodes.Count; ++i)
            {
                ChList.Node.EType t = sr_nodes[i].Type;
                switch (t)
                {
                    case EType.Channel:
                        {
                            Channel ch = sr_nodes[i].Channel;
                            if (nMask != 0)
                            {
                                // Channels without a positive number can never match a numeric
                                // mask.
                                if (ch.m_ChannelNumber <= 0) continue;
                                int szA = (int)Math.Log10(ch.m_ChannelNumber);
                                if (szA >= nMaskSz)
                                {
                                    // Keeps the leading digits of the channel number to the mask's
                                    // length. Example: mask 12, channel 1234: szA = 3, so 1234 /
                                    // 10^2 = 12.34 truncates to 12, which matches. Channel 12
                                    // matches directly, and channel 5 (szA 0) is skipped.
                                    int leading = szA == nMaskSz ? ch.m_ChannelNumber : (int)(ch.m_ChannelNumber / Math.Pow(10, (szA - nMaskSz)));
                                    if (leading == nMask)
                                        dst_nodes.Add(new Node(ch, sr_nodes[i]));
                                }

                                // An exact number match is recorded as the strict node, even
                                // though it was also added above.
                                if (strictNode == null && ch.m_ChannelNumber == nMask)
                                    strictNode = sr_nodes[i];
                            }
                            else if (sMask != null)
                            {
                                // sMask is compared as given against the lower-cased caption. The
                                // masked CopyFrom lower-cases it first, but
                                // CopyFromForGlobal(string) passes it unchanged. A caption
                                // containing the mask anywhere is a match, and a caption equal to
                                // it is the strict match.
                                if (ch.m_Caption.ToLower().IndexOf(sMask) >= 0)
                                {
                                    dst_nodes.Add(new Node(ch, sr_nodes[i]));
                                    if (strictNode == null && ch.m_Caption.ToLower() == sMask)
                                        strictNode = sr_nodes[i];
                                }
                                else
                                {
                                    // Without a caption match, the mask is tried as the leading
                                    // digits of the channel number: "12" matches 12 and 123 but
                                    // not 312.
                                    if (ch.m_ChannelNumber <= 0) continue;
                                    string numS = ch.m_ChannelNumber.ToString();

                                    if (numS.Length >= sMask.Length)
                                    {
                                        if (numS.Substring(0, sMask.Length) == sMask)
                                            dst_nodes.Add(new Node(ch, sr_nodes[i]));
                                    }

                                    if (strictNode == null && numS == sMask)
                                        strictNode = sr_nodes[i];
                                }
                            }
                            else
                            {
                                dst_nodes.Add(new Node(ch, sr_nodes[i]));
                            }
                        }
                        break;
                    case EType.Url:
                        {
                            // URL nodes pass whenever there is no text mask, including the
                            // numeric-mask mode, where they are never filtered.
                            if (sMask == null || sr_nodes[i].Text.ToLower().IndexOf(sMask) >= 0)
                                dst_nodes.Add(new Node(sr_nodes[i].Text, sr_nodes[i].Url, sr_nodes[i]));
                        }
                        break;
                    case EType.Folder:
                        {
                            // Children are filtered into a fresh collection first. The folder is
                            // kept when no mask is active, even if empty (&& binds before ||), or
                            // when at least one child survived.
                            NodesCollection nn = new NodesCollection();
                            CopyFromR(nn, sr_nodes[i].Nodes, nMask, sMask, ref strictNode);

                            if (nMask == 0 && sMask == null || nn.Count > 0)
                                dst_nodes.Add(new Node(sr_nodes[i].Text, nn, sr_nodes[i]));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Full, unfiltered copy: deleted set, a TreeParams built from the source's, and all nodes
        /// with the source nodes as their origins.
        /// </summary>
        internal void CopyFrom(ChannelTree tree)
        {
            m_DeletedChannels.Assign(tree.m_DeletedChannels);

            m_Parameters = new TreeParams(tree.m_Parameters);

            Nodes.Clear();
            Node n = null;
            CopyFromR(Nodes, tree.Nodes, 0, null, ref n);
        }

        /// <summary>
        /// Filtered copy that shares the source's TreeParams object instead of building a new one.
        /// A null tree clears the nodes and parameters and leaves strictNode as it was.
        /// </summary>
        public void CopyFrom(ChannelTree tree, int nMask, string sMask, ref Node strictNode)
        {
            Nodes.Clear();
            if (tree == null)
            {
                m_Parameters = null;
            }
            else
            {
                m_Parameters = tree.m_Parameters;
                CopyFromR(Nodes, tree.Nodes, nMask, sMask == null ? null : sMask.ToLower(), ref strictNode);
            }
        }

        /// <summary>
        /// Does not clear Nodes first, so calling it for several trees collects all their matches
        /// in one result.
        /// </summary>
        public void CopyFromForGlobal(ChannelTree tree, int nMask, ref Node strictNode)
        {
            CopyFromR(Nodes, tree.Nodes, nMask, null, ref strictNode);
        }

        /// <summary>
        /// The mask is not lower-cased here, so the caller must pass it lower-cased for caption
        /// matching to work.
        /// </summary>
        public void CopyFromForGlobal(ChannelTree tree, string mask, ref Node strictNode)
        {
            CopyFromR(Nodes, tree.Nodes, 0, mask, ref strictNode);
        }

        /// <summary>
        /// True only when at least one leaf channel exists and every leaf channel has this device
        /// ID. An empty tree, or one with only URLs, gives false.
        /// </summary>
        public bool IsPressentAndOnlyOneProvider(DeviceID devID)
        {
            bool r = false;
            foreach (Node n in this)
            {
                if (n.Type == EType.Channel)
                {
                    if (n.Channel.m_ID.m_DevID.Compare(devID) == 0)
                        r = true;
                    else
                        return false;
                }
            }

            return r;
        }

        public enum ETypeOfTree
        {
            Unknow = 0,
            OnlyNetwork,
            Satellite,
            YouTube,
            Other
        }
        /// <summary>
        /// Classifies the tree by checking in order: the YouTube test, then any DVB-S channel
        /// (Satellite at once), then network versus local devices (OnlyNetwork, or Other once a
        /// local device follows network ones). When channels decide nothing, the scan points are
        /// checked the same way. Anything still undecided is Other.
        /// </summary>
        public ETypeOfTree GetTypeOfTree()
        {
            ETypeOfTree type = ETypeOfTree.Unknow;


            if (YouTubeProvider.IsItYouTubeChannelTree(this)) return ETypeOfTree.YouTube;

            foreach (Node n in this)
            {
                if (n.Type == EType.Channel)
                {
                    if (n.Channel.m_TunerType == BaseTypes.ETunerTypes.DVB_S)
                        return ETypeOfTree.Satellite;

                    if (n.Channel.m_ID.m_DevID.IsNetDevice)
                    {
                        if (type == ETypeOfTree.Unknow)
                            type = ETypeOfTree.OnlyNetwork;
                    }
                    else
                    {
                        if (type == ETypeOfTree.OnlyNetwork)
                            return ETypeOfTree.Other;
                    }
                }
            }

            if (type == ETypeOfTree.Unknow)
            {
                // Reached when no channel decided the type, for example in an empty tree;
                // m_Parameters must not be null here.
                if (m_Parameters.m_ShortProviderIDs != null)
                {
                    foreach (ShortProviderID sid in m_Parameters.m_ShortProviderIDs)
                    {
                        if (sid.m_TunerType == BaseTypes.ETunerTypes.DVB_S)
                            return ETypeOfTree.Satellite;

                        var devId = sid.m_DeviceID;
                        if (devId.IsNetDevice)
                        {
                            if (type == ETypeOfTree.Unknow)
                                type = ETypeOfTree.OnlyNetwork;
                        }
                        else
                        {
                            if (type == ETypeOfTree.OnlyNetwork)
                                return ETypeOfTree.Other;
                        }
                    }
                }
            }


            if (type == ETypeOfTree.Unknow)
                type = ETypeOfTree.Other;

            return type;
        }

        /// <summary>
        /// Needs m_Parameters to be set. Both the stored file name and m_NameForSave3 get the new
        /// name.
        /// </summary>
        public void SetUniqFileName(PclFolder path)
        {
            String s = String.Format("CL-{0}.tree", System.Guid.NewGuid());
            // A new GUID is drawn until no file of that name exists in the folder.
            while (path.OpenFileInfo(s).IsExists())
            {
                s = String.Format("CL-{0}.tree", System.Guid.NewGuid());
            }

            m_Parameters.m_FileName = s;
            m_NameForSave3 = s;
        }

        /// <summary>
        /// Sets up fresh parameters with all channel types on, sort by type, numbering on and no
        /// compact style, then lets the provider adjust them. Nodes and the deleted set are left as
        /// they are. A null provider falls back to the manager's default, and a null file name gets
        /// a unique one in the current folder.
        /// </summary>
        public void New(string caption, Provider prov, string fname)
        {
            if (prov == null)
                prov = ProvidersManager._m.GetDefaultProvider();

            m_Parameters = new TreeParams();

            this.SetTreeCaption(caption);
            m_Parameters.m_bTV = true;
            m_Parameters.m_bRadio = true;
            m_Parameters.m_bOther = true;
            m_Parameters.m_SortType = ESortType.Type;
            m_Parameters.m_ChannelNumberMode = EChannelNumberMode.Numbers;
            m_Parameters.m_bCompactStyle = false;

            if (prov != null)
            {
                prov.SetDefaultChannelTreeParams(m_Parameters);
            }

            if (fname != null)
            {
                m_NameForSave3 = fname;
                m_Parameters.m_FileName = fname;
            }
            else
                this.SetUniqFileName(this.GetCurrentPath());
        }

        /// <summary>
        /// Resolves each deleted ID through the global channel list. IDs with no matching channel
        /// are left out of the result without notice.
        /// </summary>
        public List<Channel> GetDeletedChannels()
        {
            List<Channel> al = new List<Channel>();
            ChannelID[] ii = m_DeletedChannels.ToArray();
            if (ii != null)
            {
                for (int i = 0; i < ii.Length; ++i)
                {
                    Channel ch = ChannelList._m.FindChannel(ii[i]);
                    if (ch != null)
                        al.Add(ch);
                }
            }
            return al;
        }
        /// <summary>
        /// Filter hook used by UndeleteChannels; this base version accepts every channel.
        /// </summary>
        protected virtual bool IsItGoodChannelForThisTree(Channel ch)
        {
            return true;
        }

        /// <summary>
        /// Removes the channels this tree rejects from the caller's list itself, then undeletes the
        /// rest. Only when the deleted set actually changed are those channels added back through
        /// grouping in append mode, inside one change bracket.
        /// </summary>
        public virtual void UndeleteChannels(List<Channel> channels)
        {
            for (int i = 0; i < channels.Count; i++)
            {
                if (!IsItGoodChannelForThisTree(channels[i]))
                {
                    channels.RemoveAt(i);
                    // Steps back so the element that moved into position i after RemoveAt is
                    // checked too.
                    i--;
                }
            }

            BeforeChanges();
            bool changes_result = m_DeletedChannels.Undelete(channels);
            if (changes_result)
            {
                FillGroupAndSoftFromList(channels, true);

                var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
                if (uCT != null)
                {
                    uCT.TotalRecreate();
                }

            }
            AfterChanges(changes_result);
        }
        /// <summary>
        /// True when a channel at the top level, or directly inside a top-level folder, belongs to
        /// a device whose All value is a key of map. Deeper nesting is not searched.
        /// </summary>
        bool CheckMap(SortedDictionary<uint, bool> map)
        {
            foreach (Node n in Nodes)
            {
                switch (n.Type)
                {
                    case EType.Folder:
                        {
                            foreach (Node n2 in n.Nodes)
                            {
                                if (n2.Type == EType.Channel && map.ContainsKey(n2.Channel.m_ID.m_DevID.All))
                                    return true;
                            }
                        }
                        break;
                    case EType.Channel:
                        if (n.Type == EType.Channel)
                        {
                            if (map.ContainsKey(n.Channel.m_ID.m_DevID.All))
                                return true;
                        }
                        break;
                }
            }

            return false;
        }

        public virtual void Save(SortedDictionary<uint, bool> mapOrNull)
        {
            if (mapOrNull != null)
            {
                if (!CheckMap(mapOrNull)) return;
            }

            List<TreeNode> nodes = new List<TreeNode>();
            if (Nodes.Count > 0)
            {
                for (int i = 0; i < Nodes.Count; ++i)
                {
                    TreeNode t = new TreeNode();
                    if (Nodes[i].Type == EType.Folder)
                    {
                        int nCount = Nodes[i].Nodes.Count;
                        t.m_Caption = Nodes[i].Text;
                        // An empty folder is stored with a null ID array. Slots of non-channel
                        // children stay null.
                        t.m_IDs = nCount == 0 ? null : new ChannelID[nCount];
                        for (int j = 0; j < nCount; ++j)
                        {
                            if (Nodes[i].Nodes[j].Type == EType.Channel)
                                t.m_IDs[j] = Nodes[i].Nodes[j].Channel.m_ID;
                        }
                        nodes.Add(t);
                    }
                    else
                    {
                        // The run always covers node i and then extends over following channels.
                        // Example: [ch, ch, folder, ch] gives "@root@"(2 IDs), the folder, then
                        // "@root@"(1 ID). A URL at i is counted but its slot stays null.
                        int j = 1;
                        while (i + j < Nodes.Count)
                        {
                            if (Nodes[i + j].Type != EType.Channel)
                                break;
                            j++;
                        }
                        t.m_Caption = "@root@";
                        t.m_IDs = new ChannelID[j];
                        nodes.Add(t);

                        for (int k = 0; k < j; ++k)
                        {
                            if (Nodes[i + k].Type == EType.Channel)
                                t.m_IDs[k] = Nodes[i + k].Channel.m_ID;
                        }

                        // Together with the loop's ++i, this moves i past the whole run.
                        i += j - 1;
                    }
                }
            }

            {
                // The deleted record is written also for an empty tree.
                TreeNode s = new TreeNode();
                s.m_Caption = "@deleted@";
                s.m_IDs = m_DeletedChannels.ToArray();
                nodes.Add(s);
            }

            // The parameters and all records go to the file named m_NameForSave3 in the current
            // folder.
            ChannelsReader.SaveTree(GetCurrentPath().OpenFileInfo(m_NameForSave3), m_Parameters, nodes);
        }


        /// <summary>
        /// The old-format flag is not used by this overload.
        /// </summary>
        public bool Load()
        {
            bool old_format = false;
            return Load(GetCurrentPath(), m_NameForSave3, out old_format);
        }

        /// <summary>
        /// Reads the file named shortname from the current folder. On a read failure it returns
        /// false with nodes and parameters unchanged, although m_NameForSave3 already holds the new
        /// name.
        /// </summary>
        public virtual bool Load(PclFolder folder, string shortname, out bool old_format)
        {
            m_NameForSave3 = shortname;
            old_format = false;
            List<TreeNode> nodes = new List<TreeNode>();
            TreeParams prms = null;

            if (!ChannelsReader.LoadTree(GetCurrentPath().OpenFileInfo(shortname), out prms, nodes))
                return false;

            m_Parameters = prms;

            // The same variable is passed by ref to every lookup, so whatever FindChannel2 stores
            // in it carries over from one ID to the next.
            ChList.Storage.DevChannelsGroup group = null;

            Nodes.Clear();
            for (int i = 0; i < nodes.Count; ++i)
            {
                NodesCollection part;
                // "@root@" records put their channels at the top level, and "@deleted@" replaces
                // the deleted set without adding nodes. Every other caption becomes a folder
                // appended in file order.
                if (nodes[i].m_Caption == "@root@")
                    part = this.Nodes;
                else if (nodes[i].m_Caption == "@deleted@")
                {
                    m_DeletedChannels.FromArray(nodes[i].m_IDs);
                    part = null;
                    continue;
                }
                else
                {
                    part = new NodesCollection();
                    this.Nodes.Add(new Node(nodes[i].m_Caption, part, null));
                }
                // IDs that no longer resolve to a channel are dropped silently, so a folder can
                // load empty.
                for (int j = 0; j < nodes[i].m_IDs.Length; ++j)
                {
                    Channel ch = ChannelList._m.FindChannel2(nodes[i].m_IDs[j], ref group);
                    if (ch != null)
                        part.Add(new Node(ch, ch));
                }
            }

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uCT != null)
            {
                uCT.TotalRecreate();
            }
            return true;
        }
        /// <summary>
        /// Uses this tree as comparer, so the order depends on m_Parameters.m_SortType when it is
        /// called.
        /// </summary>
        protected void SortNodes(NodesCollection n)
        {
            n.Sort(this);
        }
        /// <summary>
        /// Two non-empty folders that both begin with a channel are ordered by that first channel
        /// for Unsort and AsInSource, and by folder text otherwise. Two channels follow the sort
        /// type. Any other pair, such as a folder and a channel, is ordered by text.
        /// </summary>
        public int Compare(Node n1, Node n2)
        {
            if (n1.Type == EType.Folder && n2.Type == EType.Folder && n1.Nodes.Count > 0 && n2.Nodes.Count > 0
                && n1.Nodes[0].Type == EType.Channel && n2.Nodes[0].Type == EType.Channel)
            {
                switch (m_Parameters.m_SortType)
                {
                    case ESortType.Unsort:
                        // m_TempPositionInTree values are set by GenPositinsOfChannels.
                        return n1.Nodes[0].Channel.m_TempPositionInTree - n2.Nodes[0].Channel.m_TempPositionInTree;
                    case ESortType.AsInSource:
                        return n1.Nodes[0].Channel.m_IndexInSourceList - n2.Nodes[0].Channel.m_IndexInSourceList;
                    default:
                        return n1.Text.CompareTo(n2.Text);
                }
            }
            else if (n1.Type == EType.Channel && n2.Type == EType.Channel)
            {
                switch (m_Parameters.m_SortType)
                {
                    case ESortType.Type:
                        {
                            // Groups channels by their image index first, then orders by caption
                            // within a group.
                            int diff = (int)n1.Channel.GetImageIndex() - (int)n2.Channel.GetImageIndex();
                            if (diff != 0) return diff;
                            return n1.Channel.m_Caption.CompareTo(n2.Channel.m_Caption);
                        }
                    case ESortType.Caption:
                        return n1.Channel.m_Caption.CompareTo(n2.Channel.m_Caption);
                    case ESortType.Number:
                        {
                            // Channels with no positive number are moved to the end. Example: 5 vs
                            // 0 gives 5 - int.MaxValue < 0, so 5 comes first; two unnumbered
                            // channels compare equal. Both values are positive, so the subtraction
                            // cannot overflow.
                            int a1 = n1.Channel.m_ChannelNumber > 0 ? n1.Channel.m_ChannelNumber : int.MaxValue;
                            int a2 = n2.Channel.m_ChannelNumber > 0 ? n2.Channel.m_ChannelNumber : int.MaxValue;
                            return a1 - a2;
                        }
                    case ESortType.Popularity:
                        // Operands are reversed so higher counters come first: counters 10 and 3
                        // give 3 - 10 = -7, which puts the 10 first.
                        return n2.Channel.m_ChCounter - n1.Channel.m_ChCounter;
                    case ESortType.AsInSource:
                        return n1.Channel.m_IndexInSourceList - n2.Channel.m_IndexInSourceList;
                    case ESortType.Unsort:
                        return n1.Channel.m_TempPositionInTree - n2.Channel.m_TempPositionInTree;
                }
            }
            else return n1.Text.CompareTo(n2.Text);

            // Two channels compare equal under any sort type not listed above.
            return 0;
        }

        /// <summary>
        /// True if any channel at the top level or inside a top-level folder is on a non-network
        /// device.
        /// </summary>
        public bool IsDvbPressent()
        {
            foreach (Node n in Nodes)
            {
                switch (n.Type)
                {
                    case EType.Folder:
                        {
                            foreach (Node n2 in n.Nodes)
                            {
                                if (n2.Type == EType.Channel && !n2.Channel.m_ID.m_DevID.IsNetDevice)
                                    return true;
                            }
                        }
                        break;
                    case EType.Channel:
                        if (n.Type == EType.Channel && !n.Channel.m_ID.m_DevID.IsNetDevice)
                            return true;
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares only the combined device value of each scan point and ignores LNB and position.
        /// </summary>
        public bool IsDevIDPressent(UInt32 devID)
        {
            if (m_Parameters.m_ShortProviderIDs != null)
                foreach (ShortProviderID p in m_Parameters.m_ShortProviderIDs)
                {
                    if (p.m_DeviceID.All == devID) return true;
                }
            return false;
        }

        /// <summary>
        /// A scan point matches only when device, LNB and position all agree. With no scan points
        /// stored the result is false, so IsFilteredForList then rejects every channel.
        /// </summary>
        public bool IsScanPointPressent(ShortProviderID scan_point)
        {
            if (m_Parameters.m_ShortProviderIDs != null)
                foreach (ShortProviderID p in m_Parameters.m_ShortProviderIDs)
                {
                    DeviceID id = p.m_DeviceID;
                    if (id.Compare(scan_point.m_DeviceID) == 0 && p.m_Lnb == scan_point.m_Lnb && p.m_Position == scan_point.m_Position)
                        return true;
                }
            return false;
        }

        /// <summary>
        /// An empty or null list is stored as null. Otherwise the items are copied into a new
        /// array.
        /// </summary>
        public void SetScanPoints(List<ShortProviderID> list)
        {
            if (list == null || list.Count == 0)
            {
                m_Parameters.m_ShortProviderIDs = null;
            }
            else
            {
                m_Parameters.m_ShortProviderIDs = new ShortProviderID[list.Count];
                for (int i = 0; i < list.Count; ++i)
                    m_Parameters.m_ShortProviderIDs[i] = list[i];
            }
        }


        #region Dynamic tree

        /// <summary>
        /// The index is the numeric value of EChannelType, so TV, Radio and Other must stay 0, 1
        /// and 2 to fit the array.
        /// </summary>
        private bool[] m_cahsed_ChannelTypesCache = new bool[3];
        /// <summary>
        /// Bitrate bounds compared against m_SymbolRate. They start fully open and are set by
        /// InitFilterData.
        /// </summary>
        private int m_cahsed_MinBitrate = int.MinValue;
        private int m_cahsed_MaxBitrate = int.MaxValue;


        /// <summary>
        /// True when the channel belongs in this tree. It must not be deleted, its type must be
        /// enabled, it must come from one of the tree's scan points, and for online TV it must be
        /// inside the bitrate range. InitFilterData must run first: the type cache starts all false
        /// and would reject everything.
        /// </summary>
        private bool IsFilteredForList(Channel channel)
        {
            if (m_DeletedChannels.IsDeleted(channel.m_ID)) return false;
            if (!m_cahsed_ChannelTypesCache[(int)channel.GetChannelType()]) return false;
            if (!IsScanPointPressent(new ShortProviderID(channel))) return false;

            // filter by bitrate
            if (channel.m_TunerType == ETunerTypes.OnlineTV)
            {
                // A zero symbol rate skips the bitrate test, so online channels without that value
                // always pass it.
                if (channel.m_SymbolRate != 0)
                {
                    if (channel.m_SymbolRate < m_cahsed_MinBitrate) return false;
                    if (channel.m_SymbolRate > m_cahsed_MaxBitrate) return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Treats a null, empty or "{Empty name}" name as missing. Example: "Sky.UK#" becomes "Sky
        /// UK" after replacing the separators and trimming. A name made only of '#', '.', ',' or
        /// spaces also falls back to def_name.
        /// </summary>
        private string GetNormalProviderName(string name, string def_name)
        {
            if (string.IsNullOrEmpty(name) || name == "{Empty name}")
                return def_name;
            string s1 = name.Replace('#', ' ').Replace('.', ' ').Replace(',', ' ').Trim();
            if (!string.IsNullOrEmpty(s1))
                return s1;
            return def_name;
        }


        /// <summary>
        /// Only top-level folders are checked. The index steps back after each removal so the
        /// shifted node is not skipped.
        /// </summary>
        private bool RemoveEmptyNodes()
        {
            bool changes = false;
            for (int j = 0; j < Nodes.Count; ++j)
            {
                if (Nodes[j].Type == ChList.Node.EType.Folder)
                {
                    if (Nodes[j].Nodes.Count == 0)
                    {
                        Nodes.RemoveAt(j);
                        j--;
                        changes = true;
                    }
                }
            }

            return changes;
        }

        /// <summary>
        /// For the provider-name and network-name groupings, the folder shows the raw field of the
        /// group's first channel rather than the normalised key. Group types not listed give an
        /// empty name.
        /// </summary>
        private string GetFolderNameByGroupKey(object obj, Node n)
        {
            switch (m_Parameters.m_GroupType)
            {
                case EGroupType.Tramsponder:
                case EGroupType.SatName:
                case EGroupType.Provider:
                    // The grouping key is a string for every group type, so the cast holds.
                    return (string)obj;
                case EGroupType.ProviderName:
                    if (n.Type == EType.Channel)
                        return n.Channel.m_ProviderName;
                    return (string)obj;
                case EGroupType.NetworkName:
                    if (n.Type == EType.Channel)
                        return n.Channel.m_NetworkName;
                    return (string)obj;
            }
            return "";
        }

        /// <summary>
        /// Builds the grouping key for a transponder from the frequency and other tuning values,
        /// using integer division. Example for DVB-S: frequency 11778000, vertical, symbol rate
        /// 27500000 gives "11778 - V - 27500". Tuner types not listed give an empty key, which puts
        /// those channels at the root.
        /// </summary>
        private string GetTransponderNameByChannel(Channel ch)
        {
            switch (ch.m_TunerType)
            {
                case ETunerTypes.DVB_S:
                    {
                        string s1 = (ch.m_Frequency / 1000).ToString() + " - " +
                                    (ch.m_IsVertPol ? "V" : "H") + " - " +
                                    (ch.m_SymbolRate / 1000).ToString();

                        if (Values.IsDvbS2(ch.m_DvbModulationPack.Modulation))
                        {
                            s1 += " [S2]";
                            if (ch.m_S2Ext.MultiInputStreamIDCtl && ch.m_S2Ext.MultiInputStreamID != 0)
                                s1 += string.Format(" mis#{0}", ch.m_S2Ext.MultiInputStreamID);
                        }

                        return s1;
                    }
                case ETunerTypes.DVB_C:
                    {
                        return (ch.m_Frequency / 1000).ToString() + " - " +
                                    (ch.m_SymbolRate / 1000).ToString() + " - " + Values.ModulationAsString(ch.m_DvbModulationPack.Modulation, true);
                    }
                case ETunerTypes.DVB_T:
                case ETunerTypes.ISDB_T:
                    {
                        // The symbol-rate field is divided by one million and shown in MHz, e.g.
                        // 8000000 gives "8MHz".
                        string s1 = (ch.m_Frequency / 1000).ToString() + " - " + (ch.m_SymbolRate / 1000000).ToString() + "MHz";
                        if (ch.m_S2Ext.MultiInputStreamIDCtl && ch.m_S2Ext.MultiInputStreamID > 0)
                            s1 += " plp#" + ch.m_S2Ext.MultiInputStreamID.ToString();

                        return s1;
                    }
                case ETunerTypes.AnalogTV:
                    return (ch.m_Frequency / 1000).ToString() + "MHz";
                case ETunerTypes.IPTV:
                    return ch.m_Url;
                case ETunerTypes.ATSC:
                    {
                        return (ch.m_Frequency / 1000).ToString() + " - " +
                                    Values.ModulationAsString(ch.m_DvbModulationPack.Modulation, true);
                    }
            }

            return "";
        }


        /// <summary>
        /// Central builder of the dynamic tree. It sets Unsort positions, optionally clears, and
        /// groups channels by the group type. Each group is sorted and either flattened to the root
        /// or made a folder. In append mode, new folders merge into existing ones of the same name.
        /// Finally the global numbering strategy is applied.
        /// </summary>
        protected void FillGroupAndSoftFromList(List<Channel> channel_list, bool is_append_mode)
        {
            // Positions must exist before the first SortNodes call below, because the Unsort
            // comparison reads them.
            if (m_Parameters.m_SortType == ESortType.Unsort)
                GenPositinsOfChannels(channel_list);

            if (!is_append_mode)
                Nodes.Clear();


            if (m_Parameters.m_GroupType == EGroupType.None)
            {
                NodesCollection nodes = new NodesCollection();
                foreach (Channel ch in channel_list)
                {
                    nodes.Add(new Node(ch, ch));
                }
                SortNodes(nodes);
                Nodes.AddRange(nodes);
            }
            else
            {
                Hashtable groups = null;
                // Provider grouping uses the provider caption as key in a hashtable that compares
                // keys exactly; the other groupings use the case-insensitive comparer.
                if (m_Parameters.m_GroupType == EGroupType.Provider)
                {
                    groups = new Hashtable();
                    foreach (Channel ch in channel_list)
                    {
                        // set key
                        string key = ProvidersManager.stGetProviderCaptionByShortProviderID(new ShortProviderID(ch));

                        NodesCollection g;
                        if (groups.ContainsKey(key))
                            g = (NodesCollection)groups[key];
                        else
                        {
                            g = new NodesCollection();
                            groups.Add(key, g);
                        }

                        g.Add(new Node(ch, ch));
                    }
                }
                else
                {
                    groups = new Hashtable(m_MyComparer);
                    // An empty default key sends channels without a provider or network name to
                    // the root level; "Other" collects them in a folder of that name.
                    string DEFr = m_Parameters.m_bIsPossibleChannelsInRootInGroupMode ? "" : "Other";

                    foreach (Channel ch in channel_list)
                    {
                        // Group types without a case in this switch keep the empty key, so their
                        // channels end up at the root level.
                        string key = "";
                        switch (m_Parameters.m_GroupType)
                        {
                            case EGroupType.None:
                                key = ".";
                                break;
                            case EGroupType.Tramsponder:
                                key = GetTransponderNameByChannel(ch);
                                break;
                            case EGroupType.ProviderName:
                                key = GetNormalProviderName(ch.m_ProviderName, DEFr);
                                break;
                            case EGroupType.NetworkName:
                                key = GetNormalProviderName(ch.m_NetworkName, DEFr);
                                break;
                        }

                        NodesCollection g;
                        if (groups.ContainsKey(key))
                            g = (NodesCollection)groups[key];
                        else
                        {
                            g = new NodesCollection();
                            groups.Add(key, g);
                        }

                        g.Add(new Node(ch, ch));
                    }
                }

                {
                    NodesCollection cur_n = new NodesCollection();
                    // Hashtable key order is unspecified, which is why cur_n is sorted after this
                    // loop.
                    foreach (string key in groups.Keys)
                    {
                        NodesCollection nn = (NodesCollection)groups[key];
                        SortNodes(nn);
                        {
                            // A group is flattened to the root when its key is empty, or when it
                            // is the only group and the tree has no top-level folder. After a
                            // non-append clear that check always passes: a fresh build where every
                            // channel shares one provider yields no folder.
                            bool bT = key == "";
                            if (!bT && groups.Count == 1)
                            {
                                bT = true;
                                foreach (Node nt in Nodes)
                                {
                                    if (nt.Type == ChList.Node.EType.Folder)
                                    {
                                        bT = false;
                                        break;
                                    }
                                }
                            }
                            if (bT)
                                cur_n.AddRange(nn);
                            else
                                cur_n.Add(new Node(GetFolderNameByGroupKey(key, nn[0]), nn, null));
                        }
                    }
                    SortNodes(cur_n);
                    if (is_append_mode)
                    {
                        // Maps the lower-cased text of each new folder or flattened channel to its
                        // node. A later entry with the same text replaces an earlier one.
                        var exi_fold_dic = new Dictionary<string, Node>();
                        for (int i = 0; i < cur_n.Count; i++)
                        {
                            exi_fold_dic[cur_n[i].Text.ToLower()] = cur_n[i];
                        }

                        // An existing top-level folder with the same name, ignoring case, takes in
                        // the new folder's children, or a same-named channel node. The absorbed
                        // entry is removed from cur_n. The merged children are appended without
                        // sorting again.
                        foreach (var node in Nodes)
                        {
                            if (node.Type == Node.EType.Folder)
                            {
                                string k = node.Text.ToLower();
                                Node fnd_nd;
                                if (exi_fold_dic.TryGetValue(k, out fnd_nd))
                                {
                                    if (fnd_nd.Type == Node.EType.Folder)
                                    {
                                        node.Nodes.AddRange(fnd_nd.Nodes);
                                        cur_n.Remove(fnd_nd);
                                    }
                                    else
                                    {
                                        node.Nodes.Add(fnd_nd);
                                        cur_n.Remove(fnd_nd);
                                    }
                                }
                            }
                        }
                    }

                    // What remains is appended after the existing nodes; the top level as a whole
                    // is not sorted again.
                    for (int i = 0; i < cur_n.Count; ++i)
                    {
                        Nodes.Add(cur_n[i]);
                    }

                    RemoveEmptyNodes();
                }
            }

            // The strategy comes from the global options and runs after every fill. Its change
            // result is not used here.
            ApplyChNumberStrategy(ChListOptions._m.m_ChNumberStrategy);
        }

        /// <summary>
        /// Returns false with no change when none of the given scan points belongs to this tree.
        /// Otherwise it appends the channels that pass the filter and returns true, even when none
        /// passed.
        /// </summary>
        internal bool TryAppendNewChannel(List<ShortProviderID> scan_points, List<Channel> channel_list)
        {
            bool yes = false;
            foreach (var scan_point in scan_points)
            {
                if (IsScanPointPressent(scan_point))
                {
                    yes = true;
                    break;
                }
            }
            if (!yes) return false;

            BeforeChanges();

            bool changes_result = false;

            InitFilterData();
            var ch_shorts = new List<Channel>();
            foreach (Channel channel in channel_list)
            {
                if (IsFilteredForList(channel))
                    ch_shorts.Add(channel);
            }

            changes_result = ch_shorts.Count > 0;
            if (ch_shorts.Count > 0)
            {
                FillGroupAndSoftFromList(ch_shorts, true);
                var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
                if (uCT != null)
                    uCT.TotalRecreate();
            }

            AfterChanges(changes_result);

            return true;
        }


        /// <summary>
        /// The tree limits are multiplied by 1024 before being compared with m_SymbolRate, e.g.
        /// m_MinBitrate 500 gives 512000. A zero or negative limit leaves that side open.
        /// </summary>
        private void InitFilterData()
        {
            m_cahsed_ChannelTypesCache[(int)EChannelType.TV] = m_Parameters.m_bTV;
            m_cahsed_ChannelTypesCache[(int)EChannelType.Radio] = m_Parameters.m_bRadio;
            m_cahsed_ChannelTypesCache[(int)EChannelType.Other] = m_Parameters.m_bOther;

            m_cahsed_MinBitrate = m_Parameters.m_MinBitrate > 0 ? m_Parameters.m_MinBitrate * 1024 : Int32.MinValue;
            m_cahsed_MaxBitrate = m_Parameters.m_MaxBitrate > 0 ? m_Parameters.m_MaxBitrate * 1024 : Int32.MaxValue;
        }

        /// <summary>
        /// Numbers the channels already in the tree 1, 2, 3... in tree order (top level and one
        /// folder level), and gives new channels 200000 plus their source index. Under Unsort they
        /// therefore follow the existing ones: a new channel at source index 7 gets 200007. A new
        /// channel that is already in the tree gets its tree position from the second loop.
        /// </summary>
        public void GenPositinsOfChannels(List<Channel> new_Channel_list)
        {
            for (int i = 0; i < new_Channel_list.Count; ++i)
                new_Channel_list[i].m_TempPositionInTree = 200000 + new_Channel_list[i].m_IndexInSourceList;

            uint cur_index = 1;
            foreach (ChList.Node nn in Nodes)
            {
                if (nn.Type == EType.Folder)
                {
                    foreach (Node n2 in nn.Nodes)
                        if (n2.Type == EType.Channel)
                            n2.Channel.m_TempPositionInTree = (int)(cur_index++);
                }
                else if (nn.Type == EType.Channel)
                    nn.Channel.m_TempPositionInTree = (int)(cur_index++);
            }
        }

        /// <summary>
        /// Rebuilds the nodes from scratch from every channel that passes the filter. It opens no
        /// change bracket, so nothing is saved or recorded in the history, and it always returns
        /// true.
        /// </summary>
        public virtual bool RecreateDynamicTreeWithoutSave(List<Channel> allChannelsInBase)
        {
            InitFilterData();

            List<Channel> ch_shorts = new List<Channel>();
            foreach (Channel channel in allChannelsInBase)
            {
                if (IsFilteredForList(channel))
                    ch_shorts.Add(channel);
            }

            FillGroupAndSoftFromList(ch_shorts, false);

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uCT != null)
            {
                uCT.TotalRecreate();
            }

            return true;
        }

        /// <summary>
        /// Wraps the rebuild in a change bracket, so at the outermost level it records one history
        /// step and saves the file.
        /// </summary>
        public void RecreateDynamicTree(List<Channel> allChannelsInBase)
        {
            BeforeChanges();

            bool changes_result = RecreateDynamicTreeWithoutSave(allChannelsInBase);

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uCT != null)
                uCT.TotalRecreate();

            AfterChanges(changes_result);
        }



        /// <summary>
        /// Collects leaf channels, and separately leaf non-channel nodes such as URLs. It rebuilds
        /// from the channels under the new grouping, then re-adds the other nodes at the top level
        /// and sorts it. Empty folders are not leaves, so they disappear.
        /// </summary>
        public void Regroup(EGroupType gp)
        {
            BeforeChanges();
            m_Parameters.m_GroupType = gp;

            List<Channel> ll = new List<Channel>();
            List<Node> ln = new List<Node>();
            foreach (Node n in this)
            {
                if (n.Type == EType.Channel)
                    ll.Add(n.Channel);
                else
                    ln.Add(n);
            }

            FillGroupAndSoftFromList(ll, false);
            if (ln.Count > 0)
            {
                Nodes.AddRange(ln.ToArray());
                SortNodes(Nodes);
            }

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uCT != null)
                uCT.TotalRecreate();


            AfterChanges(true);
        }

        /// <summary>
        /// With Unsort the current order is kept. Otherwise each top-level folder and then the top
        /// level are sorted. Deeper folders are not sorted.
        /// </summary>
        public void Sort2(ESortType st)
        {
            BeforeChanges();
            m_Parameters.m_SortType = st;


            if (m_Parameters.m_SortType != BaseTypes.ChannelsTreeFormat.ESortType.Unsort)
            {
                foreach (Node n in Nodes)
                {
                    if (n.Type == EType.Folder)
                    {
                        SortNodes(n.Nodes);
                    }
                }
                SortNodes(Nodes);
            }

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uCT != null)
            {
                uCT.TotalRecreate();
            }

            AfterChanges(true);
        }

        /// <summary>
        /// Removes nodes whose channel carries the Lost scanner tag, at the top level and one
        /// folder level down. It also takes the given channels out of the deleted set. UI updates
        /// are suspended in between.
        /// </summary>
        internal virtual void DeleteLostChannels(List<Channel> deleted_list)
        {
            BeforeChanges();

            var uiCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uiCT != null) uiCT.BeginUpdate();

            bool changes_result = false;

            m_DeletedChannels.Undelete(deleted_list);


            for (int i = 0; i < Nodes.Count; ++i)
            {
                Node n = Nodes[i];
                if (n.Type == ChList.Node.EType.Folder)
                {
                    for (int j = 0; j < n.Nodes.Count; j++)
                    {
                        // The null check lets non-channel children pass without being removed.
                        Channel c = n.Nodes[j].Channel;
                        if (c != null && c.m_ScannerTag == Channel.EScannerTag.Lost)
                        {
                            n.Nodes.RemoveAt(j);
                            j--;
                            changes_result = true;
                        }
                    }
                }
                else
                {
                    if (n.Channel != null && n.Channel.m_ScannerTag == Channel.EScannerTag.Lost)
                    {
                        Nodes.RemoveAt(i);
                        i--;
                        changes_result = true;
                    }
                }
            }

            // RemoveEmptyNodes is called first, so it still runs when changes_result is already
            // true.
            changes_result = this.RemoveEmptyNodes() || changes_result;

            if (uiCT != null) uiCT.EndUpdate();
            AfterChanges(changes_result);
        }

        #endregion // Dynamic

        #region IEnumerator

        /// <summary>
        /// Returns a new enumerator over the leaf nodes described at ETreeNodesEnumerator.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new ETreeNodesEnumerator(this);
        }


        /// <summary>
        /// Returns top-level non-folder nodes and the direct children of top-level folders, in
        /// order. Folders themselves are never returned, and empty folders are skipped. A folder
        /// nested inside a folder is returned as an item and is not entered. m_FolderIndex is the
        /// current top-level index, and m_ChannelIndex is -1 unless the current item is inside that
        /// folder.
        /// </summary>
        public class ETreeNodesEnumerator : IEnumerator
        {
            public ETreeNodesEnumerator(ChannelTree p)
            {
                m_ParentNodes = p.Nodes; this.Reset();
            }

            private NodesCollection m_ParentNodes;
            private Node m_CurrentNode;
            private int m_FolderIndex;
            private int m_ChannelIndex;

            public bool MoveNext()
            {
                // Inside a folder: move to the next child, or on the last one fall through to
                // scanning the top level.
                if (m_ChannelIndex >= 0)
                {
                    if (m_ParentNodes[m_FolderIndex].Nodes.Count > (m_ChannelIndex + 1))
                    {
                        this.m_ChannelIndex++;
                        this.m_CurrentNode = m_ParentNodes[m_FolderIndex].Nodes[m_ChannelIndex];
                        return true;
                    }
                    else
                        m_ChannelIndex = -1;
                }

                // Scans the top level from the node after the current one until a non-folder node
                // or a non-empty folder turns up.
                for (int i = m_FolderIndex + 1; i < m_ParentNodes.Count; ++i)
                {
                    if (m_ParentNodes[i].Type == EType.Folder)
                    {
                        if (m_ParentNodes[i].Nodes.Count > 0)
                        {
                            m_FolderIndex = i;
                            m_ChannelIndex = 0;
                            m_CurrentNode = m_ParentNodes[m_FolderIndex].Nodes[m_ChannelIndex];
                            return true;
                        }
                    }
                    else
                    {
                        m_FolderIndex = i;
                        m_ChannelIndex = -1;
                        m_CurrentNode = m_ParentNodes[m_FolderIndex];
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Moves the position before the first item; Current is null until MoveNext returns
            /// true.
            /// </summary>
            public void Reset()
            {
                this.m_FolderIndex = -1;
                this.m_ChannelIndex = -1;
                this.m_CurrentNode = null;
            }

            public Object Current
            {
                get
                {
                    return this.m_CurrentNode;
                }
            }
        }
        #endregion // IEnumerator

        /// <summary>
        /// Matches channels by CompareIDes and URL nodes by Url, at the top level or inside
        /// top-level folders. For a match inside a folder the folder node is returned, not the
        /// child.
        /// </summary>
        public Node FindNewNodeForOld(Node old)
        {
            foreach (Node n in this.Nodes)
            {
                switch (n.Type)
                {
                    case EType.Url:
                        if (old.Type == EType.Url)
                        {
                            if (n.Url == old.Url)
                                return n;
                        }
                        break;
                    case EType.Channel:
                        if (old.Type == EType.Channel)
                        {
                            if (n.Channel.m_ID.CompareIDes(old.Channel.m_ID) == 0)
                                return n;
                        }
                        break;
                    case EType.Folder:
                        {
                            foreach (Node n2 in n.Nodes)
                            {
                                switch (n2.Type)
                                {
                                    case EType.Channel:
                                        if (old.Type == EType.Channel)
                                        {
                                            if (n2.Channel.m_ID.CompareIDes(old.Channel.m_ID) == 0)
                                                return n;
                                        }
                                        break;
                                    case EType.Url:
                                        if (old.Type == EType.Url)
                                        {
                                            if (n2.Url == old.Url)
                                                return n;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
            return null;
        }

        public Node FindBy(int number, string caption)
        {
            return FindBy(number, caption, Nodes);
        }
        /// <summary>
        /// A number above zero matches channel numbers; otherwise captions are compared in lower
        /// case. URL nodes are compared through their channel caption. The recursion passes the
        /// already lower-cased text and searches folders at any depth.
        /// </summary>
        private Node FindBy(int number, string caption, NodesCollection nds)
        {
            string ss = caption == null ? "" : caption.ToLower();
            foreach (Node n in nds)
            {
                switch (n.Type)
                {
                    case EType.Url:
                        {
                            if (n.Channel.m_Caption.ToLower() == ss)
                                return n;
                        }
                        break;
                    case EType.Channel:
                        if (number > 0)
                        {
                            if (n.Channel.m_ChannelNumber == number)
                                return n;
                        }
                        else
                        {
                            if (n.Channel.m_Caption.ToLower() == ss)
                                return n;
                        }
                        break;
                    case EType.Folder:
                        {
                            Node nd;
                            nd = FindBy(number, ss, n.Nodes);
                            if (nd != null)
                                return nd;
                        }
                        break;
                }
            }
            return null;
        }


        /// <summary>
        /// Sets the text, then saves: a channel through a quick save of that channel alone. Any
        /// other node saves the tree of its source node when that source is a node, as for copies
        /// made by CopyFromR, and otherwise saves this tree. A source node without a tree leads to
        /// no save. Always returns true.
        /// </summary>
        public virtual bool OnRename(Node n, string newName)
        {
            n.Text = newName;
            if (n.Type == EType.Channel)
            {
                Channel ch = n.Channel;
                ChannelList._m.TryQuickChannelSave(ch, ch.m_ID, false);
            }
            else
            {
                if (n.Source != null && n.Source is Node)
                {
                    if (((Node)n.Source).ParentChannelTree != null)
                        ((Node)n.Source).ParentChannelTree.Save(null);
                }
                else
                {
                    this.Save(null);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the allowed-action flags. A masked (filtered) view gets no editing actions such
        /// as delete, paste, undo, sort or group. Example: no focused node and no selection gives
        /// only the base flags. A selection without a focused node also adds Favorites and the
        /// properties dialog; a focused node adds them only when it is a channel.
        /// </summary>
        public virtual EListCaps GetCaps(Node n, bool isMask, int selectedNodesCount)
        {
            EListCaps res = m_Parameters == null ? 0 : EListCaps.ProcChannelProp;
            if (!isMask)
                res |= EListCaps.RedoUndo | EListCaps.Undelete | EListCaps.Paste | EListCaps.SortBy | EListCaps.GroupBy | EListCaps.NewFolderChannel;

            if (n != null || selectedNodesCount > 0)
            {
                res |= EListCaps.CopyTo | EListCaps.Copy;
                if (!isMask)
                    res |= EListCaps.MoveTo | EListCaps.Delete | EListCaps.Cut;

                if (n != null)
                {
                    res |= EListCaps.Open | EListCaps.OpenNewWindow | EListCaps.RecordInBackGround | EListCaps.Rename;

                    switch (n.Type)
                    {
                        case EType.Folder:
                            break;
                        case EType.Url:
                            break;
                        case EType.Channel:
                            res |= EListCaps.Favorites | EListCaps.ChannelPropertesDlg;
                            break;
                    }
                }
                else
                    res |= EListCaps.Favorites | EListCaps.ChannelPropertesDlg;
            }
            return res;
        }

        /// <summary>
        /// A line in the clipboard text is a folder when it starts with '&gt;'; InsertFromText
        /// reads it the same way.
        /// </summary>
        public static bool IsFolder(string s)
        {
            return s.Length > 0 && s[0] == '>';
        }

        /// <summary>
        /// Returns an empty string when this tree is not the one shown in the UI. Each selected
        /// top-level channel writes its ID line. A selected folder writes "&gt;name" and then all
        /// its channels, unless some of its children are selected, in which case only those follow.
        /// An unselected folder contributes only its selected channels, with no folder line.
        /// </summary>
        public virtual string CopyToText()
        {
            IUIChannelTree uiPrnt = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uiPrnt == null) return "";

            List<Node> Selected = uiPrnt.GetSelectedNodes();

            StringBuilder sb = new StringBuilder();

            foreach (Node n in Nodes)
            {
                if (n.Type != EType.Folder)
                {
                    if (Selected.IndexOf(n) >= 0 && n.Type == EType.Channel)
                    {
                        sb.AppendLine(n.Channel.m_ID.GetAsString());
                    }
                }
                else
                {
                    bool shop = false;
                    if (Selected.IndexOf(n) >= 0)
                    {
                        sb.Append(">");
                        sb.AppendLine(n.Text);
                        shop = true;
                        foreach (Node n2 in n.Nodes)
                        {
                            if (Selected.IndexOf(n2) >= 0)
                            {
                                shop = false;
                                break;
                            }
                        }
                    }

                    foreach (Node n2 in n.Nodes)
                    {
                        if (shop || Selected.IndexOf(n2) >= 0)
                        {
                            if (n2.Type == EType.Channel)
                            {
                                sb.AppendLine(n2.Channel.m_ID.GetAsString());
                            }
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses text lines into folders and channels. The sort type is switched to Unsort so the
        /// inserted order stays. Each inserted node becomes the target for the next line, and the
        /// inserted channels leave the deleted set. Returns whether anything was inserted; the
        /// nodes are selected in the UI.
        /// </summary>
        public virtual bool InsertFromText(string text, Node node, bool after)
        {
            BeforeChanges();
            bool changes_result = false;

            if (m_Parameters != null)
                m_Parameters.m_SortType = ESortType.Unsort;

            IUIChannelTree uiPrnt = ChannelList._m.GetUiChannelTreeIfCurrent(this);

            if (uiPrnt != null) uiPrnt.BeginUpdate();

            List<Node> list = new List<Node>();

            string[] ss = text.Split('\n');
            foreach (string sr in ss)
            {
                string s = sr.Trim();
                if (s.Length == 0) continue;

                if (IsFolder(s))
                {
                    // The folder name is the trimmed line after ">".
                    string str = s.Substring(1);

                    // Defaults to the end. A top-level target gives its index, plus one when
                    // inserting after it. A target inside a folder places the new folder right
                    // after that folder. Example: target at top-level index 1 with after set gives
                    // position 2.
                    int pos = this.Nodes.Count;
                    if (node != null)
                    {
                        if (node.IsTopLevel)
                        {
                            pos = node.Index;
                            if (after) pos++;
                        }
                        else
                        {
                            pos = node.Parent.Index;
                            pos++;
                        }

                    }
                    // The new folder becomes the target, so the following channel lines go inside
                    // it.
                    node = new Node(str, new NodesCollection(), null);
                    this.Nodes.Insert(pos, node);

                    changes_result = true;

                    list.Add(node);

                    after = true;

                }
                else if (ChannelID.IsChannelID(s))
                {
                    ChannelID id = new ChannelID();
                    id.PutFromString(s);
                    Channel ch = ChannelList._m.FindChannel(id);
                    // An ID that does not resolve ends the whole loop, so the remaining lines are
                    // ignored.
                    if (ch == null)
                        break;

                    Node chN = new Node(ch, null);

                    changes_result = true;

                    // With no target the channel goes to the end of the top level. A folder target
                    // receives it as its last child. Otherwise it is inserted next to the target
                    // in the target's own collection.
                    if (node == null)
                    {
                        this.Nodes.Add(chN);
                    }
                    else if (node.Type == EType.Folder)
                    {
                        node.Nodes.Add(chN);
                    }
                    else
                    {
                        int pos = node.Index;
                        if (after) pos++;
                        node.ParentNodes.Insert(pos, chN);
                    }
                    // The inserted channel becomes the target with after set, so the next lines
                    // follow it in text order.
                    node = chN;

                    list.Add(node);

                    after = true;
                }
            }

            if (uiPrnt != null)
            {
                uiPrnt.EndUpdate();
                if (list.Count > 0)
                    uiPrnt.SelectNodes(list);
            }

            m_DeletedChannels.Undelete(list);

            AfterChanges(changes_result);

            return list.Count > 0;
        }


        /// <summary>
        /// Deletes and inserts under one outer change bracket, so the whole paste is a single
        /// history step and at most one save.
        /// </summary>
        public virtual bool DeleteNodesAndInsertFromText(List<Node> tmp_list, string text, Node node, bool after)
        {
            BeforeChanges();
            bool changes_result = tmp_list != null ? this.DeleteListOfNodes(tmp_list) : false;

            IUIChannelTree uiPrnt = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (uiPrnt != null)
                uiPrnt.SelectNode(node);

            if (InsertFromText(text, node, after)) //Insert can leave target-node, but select last inserted
                changes_result = true;

            if (m_Parameters != null)
                m_Parameters.m_SortType = ESortType.Unsort;

            AfterChanges(changes_result);

            return changes_result;
        }
        /// <summary>
        /// Chooses which node to select after deleting tmp_list, before the deletion happens. Each
        /// position is encoded as topIndex*100000 for top-level nodes and folderIndex*100000 +
        /// childIndex + 1 for children. Example: child 3 of folder 2 gives 200004. The code relies
        /// on every folder having fewer than 99999 children.
        /// </summary>
        private Node FindNewSelectionAfterDeleteList(List<Node> tmp_list)
        {
            // li ends as the smallest encoded position and fi as the largest, as the comparisons
            // below show.
            long fi = long.MinValue, li = long.MaxValue;
            for (int i = 0; i < tmp_list.Count; ++i)
            {
                long d = tmp_list[i].Index;
                if (tmp_list[i].IsTopLevel)
                    d = d * 100000;
                else
                    d = d + 1 + tmp_list[i].Parent.Index * 100000;
                if (d < li) li = d;
                if (d > fi) fi = d;
            }
            int iL = (int)(li / 100000);
            int iLC = (int)(li % 100000);
            // The first deleted node is top-level: select the previous top-level node, or else the
            // top-level node after the last deleted position.
            if (iLC == 0)
            {
                if (iL > 0)
                    return Nodes[iL - 1];
                else
                {
                    iL = (int)(fi / 100000); //last deleted
                    if ((iL + 1) < Nodes.Count)
                        return Nodes[iL + 1];
                }
            }
            else
            {
                //Level-2-node, first deleted and maybe other
                iLC--; // idx in channellist, not in deleted
                // After the decrement iLC is the child index. If it is above zero, the previous
                // sibling is chosen. If the first child was deleted, the child after the last
                // deleted one in the same folder is chosen, or else the folder itself.
                if (iLC > 0)
                {
                    return Nodes[iL].Nodes[iLC - 1];
                }
                else if (iLC == 0)
                {
                    int iDel = (int)(fi / 100000);
                    int iLDel = ((int)(fi % 100000)) - 1;
                    if (iDel == iL)
                    {
                        //deleted same folder
                        if ((iLDel + 1) < Nodes[iL].Nodes.Count)
                            return Nodes[iL].Nodes[iLDel + 1];
                        return Nodes[iL];
                    }
                    else //last deleted in next folder
                        return Nodes[iL];
                }
            }
            return null;
        }

        /// <summary>
        /// return true if something was deleted
        /// </summary>
        /// <param name="tmp_list"></param>
        /// <returns></returns>
        internal bool DeleteListOfNodes(List<Node> tmp_list)
        {
            List<ChannelID> ll = new List<ChannelID>();

            bool changes_result = false;

            for (int i = 0; i < Nodes.Count; ++i)
            {
                if (tmp_list.IndexOf(Nodes[i]) >= 0)
                {
                    if (Nodes[i].Type == EType.Channel)
                    {
                        ll.Add(Nodes[i].Channel.m_ID);
                    }
                    else if (Nodes[i].Type == EType.Folder)
                    {
                        for (int j = 0; j < Nodes[i].Nodes.Count; ++j)
                        {
                            if (Nodes[i].Nodes[j].Type == EType.Channel)
                            {
                                ll.Add(Nodes[i].Nodes[j].Channel.m_ID);
                            }
                        }
                    }
                    changes_result = true;
                    // Removes and steps back so the node that shifted into position i is checked
                    // next.
                    Nodes.RemoveAt(i--);
                }
                else if (Nodes[i].Type == EType.Folder)
                {
                    for (int j = 0; j < Nodes[i].Nodes.Count; ++j)
                    {
                        if (tmp_list.IndexOf(Nodes[i].Nodes[j]) >= 0)
                        {
                            if (Nodes[i].Nodes[j].Type == EType.Channel)
                            {
                                ll.Add(Nodes[i].Nodes[j].Channel.m_ID);
                            }
                            changes_result = true;
                            Nodes[i].Nodes.RemoveAt(j--);
                        }
                    }
                }
            }

            m_DeletedChannels.Delete(ll);
            return changes_result;
        }


        /// <summary>
        /// With no list given, the UI selection is used, and nothing happens when no UI tree is
        /// current. The new selection is worked out before deleting, because positions change
        /// afterwards. It is applied after the bracket closes.
        /// </summary>
        public virtual void DeleteSelectedOrList(List<Node> SelectedNodes)
        {
            IUIChannelTree uiPrnt = ChannelList._m.GetUiChannelTreeIfCurrent(this);
            if (SelectedNodes == null)
            {
                if (uiPrnt == null)
                    return;

                SelectedNodes = uiPrnt.GetSelectedNodes();
            }

            BeforeChanges();

            if (uiPrnt != null)
                uiPrnt.BeginUpdate();

            Node new_select_node = FindNewSelectionAfterDeleteList(SelectedNodes);

            bool changes_result = this.DeleteListOfNodes(SelectedNodes);


            if (uiPrnt != null)
                uiPrnt.EndUpdate();


            AfterChanges(changes_result);

            if (new_select_node != null && uiPrnt != null)
                uiPrnt.SelectNode(new_select_node);
        }
        /// <summary>
        /// Searches the top level and directly inside top-level folders only.
        /// </summary>
        public bool IsPressent(Node node)
        {
            if (Nodes.IndexOf(node) >= 0) return true;

            for (int i = 0; i < Nodes.Count; ++i)
            {
                if (Nodes[i].Type == Node.EType.Folder && Nodes[i].Nodes.IndexOf(node) >= 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Counts every non-folder node at any depth, URLs included. firstChannel is the first such
        /// node in depth-first order and can therefore be a URL.
        /// </summary>
        public int GetCountOfChannels(out Node firstChannel)
        {
            firstChannel = null;
            return GetCountOfChannels(Nodes, ref firstChannel);
        }
        private int GetCountOfChannels(NodesCollection nodes, ref Node firstChannel)
        {
            int cnt = 0;
            for (int i = 0; i < nodes.Count; ++i)
            {
                if (nodes[i].Type == Node.EType.Folder)
                {
                    cnt += GetCountOfChannels(nodes[i].Nodes, ref firstChannel);
                }
                else
                {
                    cnt++;
                    if (firstChannel == null)
                        firstChannel = nodes[i];
                }
            }

            return cnt;
        }

        public Node FindChannel(Channel channel)
        {
            if (channel == null) return null;
            return FindChannel(channel, Nodes);
        }

        /// <summary>
        /// Matches by Channel object reference, not by ID, and descends into folders at any depth.
        /// </summary>
        private Node FindChannel(BaseTypes.Channel channel, NodesCollection nodes)
        {
            foreach (Node node in nodes)
            {
                switch (node.Type)
                {
                    case Node.EType.Folder:
                        {
                            Node n = FindChannel(channel, node.Nodes);
                            if (n != null)
                                return n;
                        }
                        break;
                    case Node.EType.Channel:
                        if (node.Channel == channel)
                            return node;
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the enumerator's leaves with the strict ID comparison.
        /// </summary>
        public Node FindNodeByID(ChannelID channelID)
        {
            foreach (Node n in this)
            {
                if (n.Type ==  EType.Channel && n.Channel.m_ID.CompareIDstrict(channelID) == 0)
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Cyclic step to the next leaf. It moves to the next sibling. After the last child of a
        /// folder it jumps to the following top-level node, and after the last top-level node it
        /// wraps to the first. A folder is entered at its first child, and empty folders are passed
        /// over. Returns null when the walk arrives back at current or when current has no tree.
        /// </summary>
        public Node GetGlobalNextNode(Node current)
        {
            if (current == null) return null;
            if (current.ParentChannelTree == null) return null;

            Node cur = current;

            int cnt_skip_head = 0;

            for (; ; )
            {
                if (cur.Index + 1 >= cur.ParentNodes.Count)
                {
                    if (cur.IsTopLevel)
                    {
                        // The first top-level node is then examined itself. A second wrap without
                        // reaching a leaf throws, which ends what would otherwise be an endless
                        // loop.
                        cur = cur.ParentNodes[0];
                        cnt_skip_head++; if (cnt_skip_head > 1) //can't be more then two time
                            throw new System.Exception("GetGlobalNextNode cycle!");
                    }
                    else
                    {
                        // Leaves the folder for the next top-level node. The modulo wraps from the
                        // last top-level node to index 0.
                        cur = cur.Parent.Parent.Nodes[((cur.Parent.Index + 1) % (cur.Parent.Parent.Nodes.Count))];
                    }
                }
                else
                {
                    cur = cur.ParentNodes[cur.Index + 1]; //next element inside current parent
                }

                if (cur.Type != Node.EType.Folder)
                {
                    if (cur == current) return null;
                    else return cur;
                }
                else if (cur.Nodes.Count > 0)
                {
                    cur = cur.Nodes[0];
                    if (cur == current) return null;
                    else return cur;
                }
            }


        }

        /// <summary>
        /// Mirror of GetGlobalNextNode going backwards. It enters folders at their last child and
        /// wraps to the last top-level node. Unlike the forward walk, it does not check that
        /// current belongs to a tree.
        /// </summary>
        public Node GetGlobalPrevNode(Node current)
        {
            if (current == null) return null;

            Node cur = current;

            int cnt_skip_head = 0;

            for (; ; )
            {
                if (cur.Index == 0)
                {
                    if (cur.IsTopLevel)
                    {
                        cur = cur.ParentNodes[cur.ParentNodes.Count - 1];
                        cnt_skip_head++; if (cnt_skip_head > 1) //can't be more then two time
                            throw new System.Exception("GetPrevNextNode cycle!");
                    }
                    else
                    {
                        int i = cur.Parent.Index - 1;
                        cur = cur.Parent.Parent.Nodes[i < 0 ? cur.Parent.Parent.Nodes.Count - 1 : i];
                    }
                }
                else
                {
                    cur = cur.ParentNodes[cur.Index - 1]; //previous element inside current parent
                }

                if (cur.Type != Node.EType.Folder)
                {
                    if (cur == current) return null;
                    else return cur;
                }
                else if (cur.Nodes.Count > 0)
                {
                    cur = cur.Nodes[cur.Nodes.Count - 1];
                    if (cur == current) return null;
                    else return cur;
                }
            }
        }

        #region Renumber

        public enum ERenumberMode
        {
            Clear,
            ByIndex,
            BySid,
            BySource
        }

        /// <summary>
        /// Renumbers leaf channels by the chosen mode and marks the numbers as user-set, except
        /// Clear, which zeroes them and drops the mark. ByIndex counts 1, 2, 3 in tree order. The
        /// distinct device IDs of the channels go into the channel-list save, with trees excluded.
        /// No change bracket is used, so no history step is recorded and the tree file is not saved
        /// here.
        /// </summary>
        public void RenumberChannels(ERenumberMode mode)
        {
            uint cur = 1;
            SaveParameters par = new SaveParameters();
            par.bIncludeTrees = false;
            foreach (Node n in this)
            {
                if (n.Type == EType.Channel)
                {
                    Channel ch = n.Channel;

                    switch (mode)
                    {
                        case ERenumberMode.ByIndex:
                            ch.m_ChannelNumber = (Int32)(cur++);
                            ch.m_UserChangedFlags |= EUserChangedFlags.Number;
                            break;
                        case ERenumberMode.BySid:
                            // One specific SID value is mapped to number 0 instead of being used
                            // as the number.
                            ch.m_ChannelNumber = ch.m_ID.m_SID == 0xabcd ? 0 : ch.m_ID.m_SID;
                            ch.m_UserChangedFlags |= EUserChangedFlags.Number;
                            break;
                        case ERenumberMode.Clear:
                            ch.m_ChannelNumber = 0;
                            ch.m_UserChangedFlags &= ~EUserChangedFlags.Number;
                            break;
                        case ERenumberMode.BySource:
                            ch.m_ChannelNumber = ch.m_OrigenalChannelNumber;
                            ch.m_UserChangedFlags |= EUserChangedFlags.Number;
                            break;
                    }
                    UInt32 devId = ch.m_ID.m_DevID.All;
                    if (par.DevIDList.IndexOf(devId) < 0)
                    {
                        par.DevIDList.Add(devId);
                    }

                }
            }

            {
                var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(this);
                if (uCT != null)
                    uCT.RefreshDataInNodes(null);
            }

            ChannelList._m.Save(par);
        }


        /// <summary>
        /// Only the Force strategy changes anything, and the return value says whether any number
        /// changed. Channels whose number the user set are never touched. When a non-Other channel
        /// lacks a source number, non-Other channels are numbered from 1 in tree order. Otherwise
        /// every channel gets its source number back.
        /// </summary>
        internal bool ApplyChNumberStrategy(ChListOptions.EChNumberStrategy st)
        {
            bool changes_result = false;

            if (st == ChListOptions.EChNumberStrategy.Force)
            {
                bool missing_source_numbers = false;
                foreach (Node n in this)
                {
                    if (n.Type == EType.Channel)
                    {
                        Channel ch = n.Channel;
                        // One non-Other channel without a source number is enough to trigger
                        // sequential numbering.
                        if (ch.m_OrigenalChannelNumber == 0 && ch.GetChannelType() != EChannelType.Other)
                        {
                            missing_source_numbers = true;
                            break;
                        }
                    }
                }

                if (missing_source_numbers)
                {
                    // User-set channels keep their number and do not use up a value. Example: A
                    // (TV, no source number), B (radio, user-set 9), C (TV) gives A=1, B stays 9,
                    // C=2.
                    int curN = 1;
                    foreach (Node n in this)
                    {
                        if (n.Type == EType.Channel)
                        {
                            Channel ch = n.Channel;
                            if (ch.GetChannelType() != EChannelType.Other)
                            {
                                if ((ch.m_UserChangedFlags & EUserChangedFlags.Number) == 0)
                                {
                                    changes_result |= ch.m_ChannelNumber != curN;
                                    ch.m_ChannelNumber = curN++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (Node n in this)
                    {
                        if (n.Type == EType.Channel)
                        {
                            Channel ch = n.Channel;
                            if ((ch.m_UserChangedFlags & EUserChangedFlags.Number) == 0)
                            {
                                changes_result |= ch.m_ChannelNumber != ch.m_OrigenalChannelNumber;
                                ch.m_ChannelNumber = ch.m_OrigenalChannelNumber;
                            }
                        }
                    }
                }
            }

            return changes_result;
        }

        #endregion

        /// <summary>
        /// Key equality for the grouping hashtable. Equality comes from the platform's
        /// case-insensitive comparer. The hash lower-cases the key text, so keys that differ only
        /// in case hash alike.
        /// </summary>
        private class myCaseInsensitiveCultureComparer : IEqualityComparer
        {
            public System.Collections.IComparer myComparer;
            public myCaseInsensitiveCultureComparer()
            {
                myComparer = NoPCL.API.Owner.GetCaseInsensitiveComparer();
            }
            #region IEqualityComparer Members

            /// <summary>
            /// 'new' hides the static object.Equals(object, object) with the same signature; this
            /// instance method is the one the interface uses.
            /// </summary>
            public new bool Equals(Object x, Object y)
            {
                return myComparer.Compare(x, y) == 0 ? true : false;
            }
            public int GetHashCode(Object obj)
            {
                return obj.ToString().ToLower().GetHashCode();
            }

            #endregion
        }

    }

}
