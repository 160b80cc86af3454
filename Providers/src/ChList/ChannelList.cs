using System;
using System.Collections.Generic;
using BaseTypes;
using ChList.Storage;
using NoPCL;

namespace ChList
{
    /// <summary>
    /// The channel list of the program: the channel database of its folder (one file per device)
    /// and the channel trees (CL-*.tree) kept beside it. A list made with a folder becomes the
    /// program's list (_m); ChannelList(null) is an in-memory list that nothing saves.
    /// </summary>
    public class ChannelList : ChList.Storage.ChannelsStorage
    {
        public static ChannelList _m;
        public static Tools.LogFile g_Log = new Tools.LogFile();

        /// <summary>The loaded trees.</summary>
        public readonly List<ChannelTree> m_Trees = new List<ChannelTree>();

        private IUIChannelTree m_UiTree;
        private ChannelTree m_UiShownTree;

        public ChannelList(PclFolder path) : base(path)
        {
            if (path != null)
                _m = this;
        }

        /// <summary>
        /// The channels folder under an application data folder.
        /// </summary>
        public static PclFolder GetDefaultChannelsPath2(PclFolder appDataFolder)
        {
            return appDataFolder.OpenOrCreateFolder("Channels");
        }

        /// <summary>
        /// Loads the channels (an old single-file list is converted and saved in the per-device
        /// files), then every CL-*.tree of the folder.
        /// </summary>
        public void Load(ProvidersEngine.IInitProgress ip)
        {
            bool needSave;
            LoadAll(out needSave, ip);
            if (needSave)
                base.Save(new SaveParameters() { DevIDList = null, bIncludeExt = true });

            m_Trees.Clear();
            foreach (string name in CurrentPath.GetShortFileNames("CL-*.tree"))
            {
                ChannelTree tree = new ChannelTree();
                bool oldFormat;
                if (tree.Load(CurrentPath, name, out oldFormat))
                    m_Trees.Add(tree);
                else
                    g_Log.WriteLine("load tree error! " + name);
            }
            g_Log.WriteLine(string.Format("channels loaded: {0}, trees: {1}", GetChannelsCount(), m_Trees.Count));
        }

        /// <summary>
        /// Saves the channel groups, and with bIncludeTrees the trees holding channels of the saved
        /// devices (all trees when DevIDList is null).
        /// </summary>
        public override void Save(SaveParameters saveParams)
        {
            base.Save(saveParams);
            if (!saveParams.bIncludeTrees)
                return;
            SortedDictionary<uint, bool> map = null;
            if (saveParams.DevIDList != null)
            {
                map = new SortedDictionary<uint, bool>();
                foreach (uint id in saveParams.DevIDList)
                    map[id] = true;
            }
            foreach (ChannelTree tree in m_Trees)
                tree.Save(map);
        }

        /// <summary>
        /// Imports a scan: channels found before are updated (a caption the user set stays),
        /// new ones are added and go into the trees that follow their scan point, and channels of
        /// the scanned points that the scan did not find are tagged Lost. Then the numbering
        /// strategy runs and the touched devices and trees are saved.
        /// </summary>
        public void ImportChannels(ImportChannelsParams prms)
        {
            UpdateParamsBeforeImport(prms);
            List<Channel> added = new List<Channel>();
            List<Channel> renamed = new List<Channel>();
            UpdateChannels4(prms, added, renamed, new SortedChannelList(), true);
            ApendNewList(added, prms.m_ScanPoints);

            SaveParameters sp = new SaveParameters() { bIncludeTrees = true, bIncludeExt = true };
            ApplyChNumberStrategy(ChListOptions._m.m_ChNumberStrategy, sp);
            foreach (uint id in prms.m_DevIDList)
            {
                if (sp.DevIDList.IndexOf(id) < 0)
                    sp.DevIDList.Add(id);
            }

            foreach (ChannelTree tree in m_Trees)
            {
                tree.TryAppendNewChannel(prms.m_ScanPoints, added);
                if (renamed.Count > 0)
                    tree.UndeleteChannels(new List<Channel>(renamed));
            }
            Save(sp);
        }

        /// <summary>
        /// Removes the channels tagged Lost from the devices' groups and from the trees, and saves.
        /// </summary>
        public override int DeleteLostChannels(List<uint> devIDlist)
        {
            List<Channel> lost = GetLostedChannels(devIDlist);
            foreach (ChannelTree tree in m_Trees)
                tree.DeleteLostChannels(lost);
            int removed = base.DeleteLostChannels(devIDlist);
            SaveParameters sp = new SaveParameters() { bIncludeTrees = true };
            sp.DevIDList.AddRange(devIDlist);
            Save(sp);
            return removed;
        }

        /// <summary>
        /// Saves the group of a channel changed by hand. Every caller passes the channel's own ID
        /// as oldID.
        /// </summary>
        public bool TryQuickChannelSave(Channel ch, ChannelID oldID, bool includeExtFields)
        {
            return TryQuickChannelSave(ch, includeExtFields);
        }

        /// <summary>
        /// The current channel list is the tree a UI shows, without one the first tree, and
        /// without trees every channel.
        /// </summary>
        public override List<Channel> GetSubChannelListProc(BaseTypes.ChannelsTreeFormat.ESubListType type, Channel transponder_current, List<string> folders)
        {
            if (type != BaseTypes.ChannelsTreeFormat.ESubListType.CurrentChannelList)
                return base.GetSubChannelListProc(type, transponder_current, folders);
            ChannelTree tree = m_UiShownTree != null ? m_UiShownTree : (m_Trees.Count > 0 ? m_Trees[0] : null);
            if (tree == null)
                return base.GetSubChannelListProc(BaseTypes.ChannelsTreeFormat.ESubListType.All, transponder_current, folders);
            List<Channel> result = new List<Channel>();
            foreach (Node n in tree)
            {
                if (n.Type == Node.EType.Channel)
                    result.Add(n.Channel);
            }
            return result;
        }

        /// <summary>
        /// A UI tells which tree its control shows (null control: none).
        /// </summary>
        public void SetUiChannelTree(IUIChannelTree ui, ChannelTree shownTree)
        {
            m_UiTree = ui;
            m_UiShownTree = shownTree;
        }

        /// <summary>
        /// The control showing this tree, or null when no control shows it.
        /// </summary>
        public IUIChannelTree GetUiChannelTreeIfCurrent(ChannelTree tree)
        {
            return m_UiTree != null && m_UiShownTree == tree ? m_UiTree : null;
        }

        public override void Unload()
        {
            base.Unload();
            m_Trees.Clear();
            m_UiTree = null;
            m_UiShownTree = null;
        }
    }
}
