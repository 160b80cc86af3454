/*
 * Exercises ChannelTree on a ChannelList filled by the Fx helpers: building dynamic trees from
 * filters, regrouping into folders, sorting, renumbering, copy and paste as text, delete and undo,
 * persistence, lookup, masked copies and navigation. Most asserts compare Fx.Show output, where a
 * folder appears as [Name: children] and top-level channels appear as bare captions. Trees created
 * with a UiTree take their selection from it, and the copy test sets that selection directly.
 * Several tests reload the folder through a new ChannelList to prove tree changes and channel
 * numbers reached disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;
using ChList;
using NoPCL;
using Xunit;

namespace Tests.Channels
{
    /// <summary>
    /// Channel trees through ChannelTree and the list that owns them.
    /// </summary>
    public class ChannelTreeTests
    {
        /// <summary>
        /// With radio excluded and only the satellite scan point allowed, the filled tree keeps
        /// Movies, News, Sport and Data. The tree is given a file name starting with "CL-", and
        /// that file exists in the list's folder once the tree has been filled.
        /// </summary>
        [Fact]
        public void NewTree_FilledWithTypeAndScanPointFilters()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = new ChannelTree();
            tree.New("Satellite TV", null, null);
            tree.m_Parameters.m_bRadio = false;
            tree.SetScanPoints(new List<ShortProviderID>() { new ShortProviderID(Fx.Sat("", 0, 0)) });
            tree.RecreateDynamicTree(Fx.All(list));

            Assert.Equal("Movies News Sport Data", Fx.Show(tree));
            Assert.StartsWith("CL-", tree.m_Parameters.m_FileName);
            Assert.True(File.Exists(Path.Combine(dir, tree.m_Parameters.m_FileName)));
        }

        /// <summary>
        /// Transponder folders are named by frequency in MHz, polarization and symbol rate in kSym,
        /// or by URL for IPTV. ProviderName puts "alpha." into the Alpha folder, so case and the
        /// trailing dot are ignored. NetworkName makes no folders for these channels. Provider
        /// groups by tuner type and hex device ID.
        /// </summary>
        [Theory]
        [InlineData(EGroupType.Tramsponder, "[1.2.3.4: Web] [11727 - H - 27500: News, Sport, Radio] [12188 - H - 27500: Movies, Data]")]
        [InlineData(EGroupType.ProviderName, "[Alpha: News, Sport, Web, Radio] [beta: Movies, Data]")]
        [InlineData(EGroupType.NetworkName, "Movies News Sport Web Radio Data")]
        [InlineData(EGroupType.Provider, "[DVB_S 0x10001: Movies, News, Sport, Radio, Data] [IPTV 0x80000002: Web]")]
        public void Regroup_ByTransponderProviderAndNetworkName(EGroupType group, string expected)
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            List<Channel> channels = Fx.SatScan();
            Channel web = Fx.Net("Web", 1, "1.2.3.4");
            web.m_ProviderName = "alpha.";
            channels.Add(web);
            Fx.Import(list, channels);
            ChannelTree tree = Fx.Tree(list);

            tree.Regroup(group);
            Assert.Equal(expected, Fx.Show(tree));
        }

        /// <summary>
        /// 11727000 is shown as 11727 and 27500000 as 27500. Setting 8PSK and a multi-input stream
        /// ID adds "[S2] mis#5" for satellite; DVB-T shows the same ID as "plp#5". Terrestrial
        /// names show bandwidth (8000000 as 8MHz), and analog shows only the frequency (175250 as
        /// 175MHz).
        /// </summary>
        [Theory]
        [InlineData(ETunerTypes.DVB_S, 11727000, 27500000, true, "11727 - V - 27500 [S2] mis#5")]
        [InlineData(ETunerTypes.DVB_S, 11727000, 27500000, false, "11727 - V - 27500")]
        [InlineData(ETunerTypes.DVB_T, 474000, 8000000, true, "474 - 8MHz plp#5")]
        [InlineData(ETunerTypes.ISDB_T, 474000, 6000000, false, "474 - 6MHz")]
        [InlineData(ETunerTypes.AnalogTV, 175250, 0, false, "175MHz")]
        public void Regroup_TransponderFolderNames(ETunerTypes tuner, int freq, int rate, bool s2, string expected)
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            Channel ch = Fx.Sat("Tested", freq, 1);
            ch.m_TunerType = tuner;
            ch.m_SymbolRate = rate;
            ch.m_IsVertPol = true;
            if (s2)
            {
                ch.m_DvbModulationPack.Modulation = EModulationValues.mNBC_8PSK;
                ch.m_S2Ext.MultiInputStreamIDCtl = true;
                ch.m_S2Ext.MultiInputStreamID = 5;
            }
            // Other sits on another frequency, so Tested's folder has to be picked out by its
            // expected name.
            Fx.Import(list, new[] { ch, Fx.Sat("Other", 12188000, 2) });
            ChannelTree tree = Fx.Tree(list);
            tree.Regroup(EGroupType.Tramsponder);
            Assert.Equal("Tested", tree.Nodes.Single(n => n.Text == expected).Nodes[0].Text);
        }

        /// <summary>
        /// Caption sorts alphabetically. Number follows the Force numbers 10, 11, 12, 20 and puts
        /// Data's 0 last, which is the same order as AsInSource. Popularity puts Radio (counter 9)
        /// before Data (3). Type puts Movies, News and Sport ahead of Radio and Data. The chosen
        /// sort is stored in m_SortType.
        /// </summary>
        [Theory]
        [InlineData(ESortType.Caption, "Data Movies News Radio Sport")]
        [InlineData(ESortType.Number, "News Sport Radio Movies Data")]
        [InlineData(ESortType.AsInSource, "News Sport Radio Movies Data")]
        [InlineData(ESortType.Popularity, "Radio Data")]
        [InlineData(ESortType.Type, "Movies News Sport Radio Data")]
        public void Sort_ByEachType(ESortType sort, string expectedStart)
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.Force;
            Fx.Import(list, Fx.SatScan());
            list.FindBy(0, "Radio").m_ChCounter = 9;
            list.FindBy(0, "Data").m_ChCounter = 3;
            ChannelTree tree = Fx.Tree(list);

            tree.Sort2(sort);
            Assert.StartsWith(expectedStart, Fx.Show(tree));
            Assert.Equal(sort, tree.m_Parameters.m_SortType);
        }

        /// <summary>
        /// The tree order here is Movies, News, Sport, Radio, Data. ByIndex gives 1 to 5, BySid
        /// gives each service ID (Movies 201), BySource gives the source numbers, and Clear gives
        /// zeros. Every mode except Clear sets the Number flag. The first number is read back from
        /// a reloaded list, so renumbering saves the device.
        /// </summary>
        [Theory]
        [InlineData(ChannelTree.ERenumberMode.ByIndex, "1 2 3 4 5")]
        [InlineData(ChannelTree.ERenumberMode.BySid, "201 101 102 103 202")]
        [InlineData(ChannelTree.ERenumberMode.BySource, "20 10 11 12 0")]
        [InlineData(ChannelTree.ERenumberMode.Clear, "0 0 0 0 0")]
        public void Renumber_ByIndexSidSourceOrClear_AndSavesTheDevice(ChannelTree.ERenumberMode mode, string expected)
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            Fx.Import(list, Fx.SatScan());
            ChannelTree tree = Fx.Tree(list);
            tree.RenumberChannels(mode);

            Assert.Equal(expected, string.Join(" ", tree.Nodes.Select(n => n.Channel.m_ChannelNumber)));
            Assert.Equal(mode != ChannelTree.ERenumberMode.Clear, tree.Nodes[0].Channel.IsUserChangedFlag(EUserChangedFlags.Number));
            ChannelList loaded = new ChannelList(API.Owner.Folder_FromPath(dir));
            loaded.Load(null);
            Assert.Equal(expected.Split(' ')[0], loaded.FindBy(0, tree.Nodes[0].Text).m_ChannelNumber.ToString());
        }

        /// <summary>
        /// Copying the Alpha folder plus Movies writes a "&gt;Alpha" folder line followed by ID
        /// lines. Pasting into an emptied tree rebuilds Alpha with Movies inside it and marks the
        /// tree Unsort. The shared UiTree ends up holding five selected nodes.
        /// </summary>
        [Fact]
        public void CopyToText_AndPasteIntoAnotherTree()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            UiTree ui = new UiTree();
            // A tree made without a UiTree has no selection, so it copies nothing.
            Assert.Equal("", Fx.Tree(list).CopyToText());
            ChannelTree tree = Fx.Tree(list, ui);
            tree.Regroup(EGroupType.ProviderName);
            ui.Selected = new List<Node>() { tree.Nodes[0], tree.Nodes[1].Nodes[0] };
            string text = tree.CopyToText();

            ChannelTree fav = Fx.Tree(list, ui);
            fav.Nodes.Clear();
            Assert.True(fav.InsertFromText(text, null, false));
            Assert.Equal("[Alpha: News, Sport, Radio, Movies]", Fx.Show(fav));
            Assert.Equal(ESortType.Unsort, fav.m_Parameters.m_SortType);
            Assert.Equal(5, ui.Selected.Count);
            Assert.StartsWith(">Alpha\n", text);
        }

        /// <summary>
        /// Pasting stops at the first ID that matches no channel, so Sport, which comes after it,
        /// is never inserted.
        /// </summary>
        [Fact]
        public void Paste_StopsAtAnUnknownChannelID()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list, new UiTree());
            tree.Nodes.Clear();
            string news = list.FindBy(0, "News").m_ID.GetAsString();
            string sport = list.FindBy(0, "Sport").m_ID.GetAsString();

            tree.InsertFromText(news + "\nCHID:00010001:1:1\n" + sport, null, false);
            Assert.Equal("News", Fx.Show(tree));
        }

        /// <summary>
        /// Deleting News and the beta folder lists News, Movies and Data as deleted, and rebuilding
        /// the dynamic tree keeps them out. Undelete appends News to Alpha. Undo first removes News
        /// again, and two more undos restore the original tree and empty the deleted list.
        /// </summary>
        [Fact]
        public void DeleteUndelete_AndUndo()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list, new UiTree());
            tree.Regroup(EGroupType.ProviderName);
            string before = Fx.Show(tree);
            Node news = tree.FindBy(0, "News");

            tree.DeleteSelectedOrList(new List<Node>() { news, tree.Nodes[1] });
            Assert.Equal("[Alpha: Sport, Radio] [Web: Web, Web Radio]", Fx.Show(tree));
            Assert.Equal("News Movies Data", string.Join(" ", tree.GetDeletedChannels().Select(c => c.m_Caption)));
            tree.RecreateDynamicTree(Fx.All(list));
            Assert.Null(tree.FindBy(0, "News"));

            tree.UndeleteChannels(new List<Channel>() { list.FindBy(0, "News") });
            Assert.Equal("[Alpha: Sport, Radio, News] [Web: Web, Web Radio]", Fx.Show(tree));

            Assert.True(tree.m_History.Undo());
            Assert.Null(tree.FindBy(0, "News"));
            Assert.True(tree.m_History.Undo());
            Assert.True(tree.m_History.Undo());
            Assert.Equal(before, Fx.Show(tree));
            Assert.Empty(tree.GetDeletedChannels());
        }

        /// <summary>
        /// The caption, grouping, pasted empty folder, root-level Data and deleted Web all survive
        /// a reload into a new list. Loaded nodes point back at the loaded tree through
        /// ParentChannelTree.
        /// </summary>
        [Fact]
        public void SaveAndLoadTree_KeepsFoldersRootChannelsAndDeleted()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list);
            tree.SetTreeCaption("Mine");
            tree.Regroup(EGroupType.ProviderName);
            tree.InsertFromText(">Empty\n" + list.FindBy(0, "Data").m_ID.GetAsString(), null, false);
            tree.DeleteSelectedOrList(new List<Node>() { tree.FindBy(0, "Web") });
            string shown = Fx.Show(tree);

            ChannelList loaded = new ChannelList(API.Owner.Folder_FromPath(dir));
            loaded.Load(null);
            ChannelTree back = loaded.m_Trees.Single(t => t.GetTreeCaption() == "Mine");
            Assert.Equal(shown, Fx.Show(back));
            Assert.Equal(EGroupType.ProviderName, back.m_Parameters.m_GroupType);
            Assert.Equal(2, back.m_Parameters.m_ShortProviderIDs.Length);
            Assert.True(back.IsDeleted(list.FindBy(0, "Web").m_ID));
            Assert.Same(back, back.FindBy(0, "Sport").ParentChannelTree);
        }

        /// <summary>
        /// A nonzero number wins over the caption: 11 finds Sport although "News" is passed. A
        /// caption-only search ignores case, and an unknown caption returns null.
        /// </summary>
        [Fact]
        public void FindByNumberAndCaption()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list);
            tree.Regroup(EGroupType.ProviderName);
            tree.RenumberChannels(ChannelTree.ERenumberMode.BySource);

            Assert.Equal("Sport", tree.FindBy(11, "News").Text);
            Assert.Equal("Web Radio", tree.FindBy(0, "WEB RADIO").Text);
            Assert.Null(tree.FindBy(0, "nothing"));
            Assert.Equal(0, tree.FindNodeByID(list.FindBy(0, "Movies").m_ID).Channel.m_ID.CompareIDstrict(list.FindBy(0, "Movies").m_ID));
        }

        /// <summary>
        /// CopyFrom keeps channels whose number starts with nMask (1 keeps 10, 11 and 12; 11 keeps
        /// only Sport) or that match sMask. Folders left empty are omitted. strict receives the
        /// node that matches exactly, Sport for 11 and Web for "WEB", and stays null otherwise.
        /// </summary>
        [Theory]
        [InlineData(1, null, "[Alpha: News, Sport, Radio]", "")]
        [InlineData(11, null, "[Alpha: Sport]", "Sport")]
        [InlineData(0, "2", "[beta: Movies]", "")]
        [InlineData(0, "WEB", "[Web: Web, Web Radio]", "Web")]
        public void MaskedCopy_ByNumberPrefixOrText(int nMask, string sMask, string expected, string exact)
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list);
            tree.Regroup(EGroupType.ProviderName);
            tree.RenumberChannels(ChannelTree.ERenumberMode.BySource);

            Node strict = null;
            ChannelTree masked = new ChannelTree();
            masked.CopyFrom(tree, nMask, sMask, ref strict);
            Assert.Equal(expected, Fx.Show(masked));
            Assert.Equal(exact, strict == null ? "" : strict.Text);
        }

        /// <summary>
        /// Navigation moves through channels across folders, passes over the empty folder at index
        /// 1, and wraps from the last channel to the first and back.
        /// </summary>
        [Fact]
        public void NextAndPrevious_WrapAroundAndSkipEmptyFolders()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list);
            tree.Regroup(EGroupType.ProviderName);
            tree.Nodes.Insert(1, new Node("Empty", new NodesCollection(), null));
            Node last = tree.Nodes.Last().Nodes.Last();
            Node first = tree.Nodes[0].Nodes[0];

            Assert.Equal("Web Radio", last.Text);
            Assert.Same(first, tree.GetGlobalNextNode(last));
            Assert.Same(last, tree.GetGlobalPrevNode(first));
            Assert.Equal("Movies", tree.GetGlobalNextNode(tree.Nodes[0].Nodes.Last()).Text);
            Assert.Equal("Radio", tree.GetGlobalPrevNode(tree.Nodes[2].Nodes[0]).Text);
        }

        /// <summary>
        /// Enumerating the tree yields top-level channels and links plus the direct contents of
        /// top-level folders. A nested folder appears as a single entry without its children (News
        /// in Inner is not repeated), and empty folders yield nothing. Inner is the fourth child of
        /// Alpha, so its Index is 3.
        /// </summary>
        [Fact]
        public void Enumerator_WalksTopLevelAndOneFolderLevel()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            ChannelTree tree = Fx.Tree(list);
            tree.Regroup(EGroupType.ProviderName);
            NodesCollection inner = new NodesCollection();
            inner.Add(new Node(list.FindBy(0, "News"), null));
            tree.Nodes[0].Nodes.Add(new Node("Inner", inner, null));
            Assert.Equal("Alpha", tree.Nodes[0].Text);
            // Inserting at 0 shifts Alpha to index 1, which the asserts below rely on.
            tree.Nodes.Insert(0, new Node("Empty", new NodesCollection(), null));
            tree.Nodes.Add(new Node("Link", "http://x.example", null));

            Assert.Equal("News Sport Radio Inner Movies Data Web Web Radio Link",
                string.Join(" ", tree.Cast<Node>().Select(n => n.Text)));
            Assert.True(tree.Nodes[1].IsTopLevel);
            Assert.False(inner[0].IsTopLevel);
            Assert.Equal(3, tree.Nodes[1].Nodes[3].Index);
        }
    }
}
