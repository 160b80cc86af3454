/*
 * Builds throw-away channel lists for the channel tests. NewList makes a fresh temp folder and a
 * loaded, empty list with numbering off; Filled then switches numbering to Force and imports five
 * satellite channels and two network channels. Sat and Net build channels whose IDs come from a
 * fixed device value, a transponder and the given SID. Tree builds one tree over every channel,
 * registers it in the list and can bind a UiTree, whose only state is the selection. NewList
 * overwrites global singletons (ChListOptions._m settings, ProvidersManager._m), so tests using it
 * share that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseTypes;
using ChList;
using NoPCL;

namespace Tests.Channels
{
    /// <summary>
    /// A channels folder in the temp folder and channels of a satellite device and a network one.
    /// </summary>
    static class Fx
    {
        /// <summary>
        /// Sat channels always carry SatDev and Net channels NetDev, so tests can tell the two
        /// kinds apart by m_ID.m_DevID.
        /// </summary>
        public const uint SatDev = 0x00010001;
        public const uint NetDev = 0x80000002;

        /// <summary>
        /// A new GUID per call gives each list its own folder; nothing here deletes it.
        /// </summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "chtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh, loaded list in a new folder; it becomes ChannelList._m.</summary>
        public static ChannelList NewList(out string dir)
        {
            dir = NewFolder();
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.None;
            // Replaces the global manager, so each list starts with a new manager object rather
            // than one left by an earlier call.
            Providers.ProvidersManager._m = new Providers.ProvidersManager();
            ChannelList list = new ChannelList(API.Owner.Folder_FromPath(dir));
            list.Load(null);
            return list;
        }

        /// <summary>
        /// The transponder ID is the frequency, so channels with equal freq share a transponder,
        /// e.g. News, Sport and Radio all sit on 11727000.
        /// </summary>
        public static Channel Sat(string caption, int freq, ushort sid, ushort number = 0, string provider = "", EChFlags flags = 0)
        {
            Channel ch = new Channel()
            {
                m_Caption = caption, m_TunerType = ETunerTypes.DVB_S, m_Frequency = freq, m_SymbolRate = 27500000,
                m_Position = 192, m_ProviderName = provider, m_OrigenalChannelNumber = number, m_Flags = flags
            };
            ch.m_ID.m_DevID = new DeviceID(SatDev);
            ch.m_ID.m_TransponderID = (ulong)freq;
            ch.m_ID.m_SID = sid;
            return ch;
        }

        public static Channel Net(string caption, ushort sid, string url)
        {
            Channel ch = new Channel() { m_Caption = caption, m_TunerType = ETunerTypes.IPTV, m_Url = url, m_ProviderName = "Web" };
            ch.m_ID.m_DevID = new DeviceID(NetDev);
            // Every Net channel uses transponder 1, so network channels differ only by SID.
            ch.m_ID.m_TransponderID = 1;
            ch.m_ID.m_SID = sid;
            return ch;
        }

        /// <summary>
        /// Two transponders: three channels at 11727000 (SIDs 101 to 103, numbers 10 to 12, Radio
        /// flagged) and two at 12188000, whose provider names differ only in case and where Data
        /// has no original number.
        /// </summary>
        public static List<Channel> SatScan()
        {
            return new List<Channel>()
            {
                Sat("News", 11727000, 101, 10, "Alpha"),
                Sat("Sport", 11727000, 102, 11, "Alpha"),
                Sat("Radio", 11727000, 103, 12, "Alpha", EChFlags.Radio),
                Sat("Movies", 12188000, 201, 20, "beta"),
                Sat("Data", 12188000, 202, 0, "Beta", EChFlags.Data),
            };
        }

        public static void Import(ChannelList list, IEnumerable<Channel> channels)
        {
            ImportChannelsParams p = new ImportChannelsParams();
            p.Channels.AddRange(channels);
            list.ImportChannels(p);
        }

        /// <summary>The satellite scan and two network channels, imported and numbered.</summary>
        public static ChannelList Filled(out string dir)
        {
            ChannelList list = NewList(out dir);
            // Numbering is forced only after NewList has loaded, so it applies to both imports
            // below.
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.Force;
            Import(list, SatScan());
            Import(list, new[] { Net("Web", 1, "http://tv.example/web"), Net("Web Radio", 2, "http://tv.example/radio") });
            return list;
        }

        public static List<Channel> All(ChannelList list)
        {
            return list.GetSubChannelListProc(BaseTypes.ChannelsTreeFormat.ESubListType.All, null, null);
        }

        /// <summary>A tree of every channel, added to the list and shown by ui (when given).</summary>
        public static ChannelTree Tree(ChannelList list, UiTree ui = null)
        {
            ChannelTree tree = new ChannelTree();
            tree.New("All", null, null);
            // Scan points come from blank Sat and Net channels, one per device kind, with empty
            // caption and zero frequency and SID.
            tree.SetScanPoints(new List<ShortProviderID>() { new ShortProviderID(Sat("", 0, 0)), new ShortProviderID(Net("", 0, "")) });
            // The tree is filled from the All sub-list as it stands at this call.
            tree.RecreateDynamicTree(All(list));
            // The tree is added to m_Trees before SetUiChannelTree, so the list already holds the
            // tree it is asked to show.
            list.m_Trees.Add(tree);
            if (ui != null)
                list.SetUiChannelTree(ui, tree);
            return tree;
        }

        /// <summary>Captions of the tree, folders as "[name: a, b]".</summary>
        public static string Show(ChannelTree tree)
        {
            // Only top-level nodes are walked and a folder lists just its direct children, e.g.
            // folder Alpha holding News and Sport gives "[Alpha: News, Sport]".
            return string.Join(" ", tree.Nodes.Select(n => n.Type == Node.EType.Folder
                ? "[" + n.Text + ": " + string.Join(", ", n.Nodes.Select(c => c.Text)) + "]"
                : n.Text));
        }
    }

    /// <summary>
    /// The tree control of a UI: it keeps the selection.
    /// </summary>
    class UiTree : IUIChannelTree
    {
        /// <summary>
        /// SelectNodes copies the given list, so later changes to the caller's list leave the
        /// selection alone; GetSelectedNodes hands back the live list.
        /// </summary>
        public List<Node> Selected = new List<Node>();
        public void TotalRecreate() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public List<Node> GetSelectedNodes() { return Selected; }
        public void SelectNodes(List<Node> nodes) { Selected = new List<Node>(nodes); }
        public void SelectNode(Node node) { Selected = new List<Node>() { node }; }
        public void RefreshDataInNodes(List<Node> nodesOrNull) { }
    }
}
