/*
 * Runs the channel database and channel-tree part of the example in the given folder and prints
 * each result to the console. Sat and Net build channels for two device ids, Import feeds them to
 * a ChannelList, and the list is saved, reopened from the same folder and searched. A hand-written
 * folder in the old file layout is then loaded beside it. The tree part reopens the list, builds a
 * ChannelTree over all channels, then regroups, sorts, renumbers, copies, pastes, deletes, undoes,
 * saves and reloads it. UiTree stands in for the tree control; whatever the example puts into its
 * selection is what SetUiChannelTree hands to the tree operations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;
using ChList;
using NoPCL;

namespace Example
{
    /// <summary>
    /// The channel database and channel trees in a fresh folder: two devices are
    /// imported, saved, loaded back and searched; a tree is built and edited as a UI would.
    /// </summary>
    static class ChannelsExample
    {
        /// <summary>
        /// Device ids that tag every satellite and every web channel. DeleteLostChannels is given
        /// both of them later on.
        /// </summary>
        const uint SatDev = 0x00010001;
        const uint NetDev = 0x80000002;

        /// <summary>
        /// The tree control of a UI: it only remembers the selection.
        /// </summary>
        class UiTree : IUIChannelTree
        {
            /// <summary>
            /// A public field, so the example can set the selection directly without going through
            /// a tree operation.
            /// </summary>
            public List<Node> Selected = new List<Node>();
            public void TotalRecreate() { }
            public void BeginUpdate() { }
            public void EndUpdate() { }
            public List<Node> GetSelectedNodes() { return Selected; }
            /// <summary>
            /// Keeps a copy, so later changes to the caller's list leave the selection as it is.
            /// </summary>
            public void SelectNodes(List<Node> nodes) { Selected = new List<Node>(nodes); }
            public void SelectNode(Node node) { Selected = new List<Node>() { node }; }
            public void RefreshDataInNodes(List<Node> nodesOrNull) { }
        }

        /// <summary>
        /// Vertical polarisation comes from the frequency's parity: 11727001 is odd, so vertical,
        /// and 12188000 is even, so horizontal. The symbol rate and the position 192 are the same
        /// for every satellite channel.
        /// </summary>
        static Channel Sat(string caption, int freq, ushort sid, ushort number, string provider, string network, EChFlags flags = 0)
        {
            Channel ch = new Channel()
            {
                m_Caption = caption, m_TunerType = ETunerTypes.DVB_S, m_Frequency = freq, m_SymbolRate = 27500000,
                m_IsVertPol = freq % 2 == 1, m_Position = 192, m_ProviderName = provider, m_NetworkName = network,
                m_OrigenalChannelNumber = number, m_Flags = flags
            };
            // The transponder id is the frequency itself. Channels on 11727001 therefore share one
            // transponder and those on 12188000 another, which the Tramsponder grouping shows.
            ch.m_ID.m_DevID = new DeviceID(SatDev);
            ch.m_ID.m_TransponderID = (ulong)freq;
            ch.m_ID.m_SID = sid;
            return ch;
        }

        static Channel Net(string caption, ushort sid, string url, EChFlags flags = 0)
        {
            // All web channels share transponder 1 and the provider name "Web", so only the SID
            // tells them apart within the device.
            Channel ch = new Channel() { m_Caption = caption, m_TunerType = ETunerTypes.IPTV, m_Url = url, m_ProviderName = "Web", m_Flags = flags };
            ch.m_ID.m_DevID = new DeviceID(NetDev);
            ch.m_ID.m_TransponderID = 1;
            ch.m_ID.m_SID = sid;
            return ch;
        }

        /// <summary>
        /// Builds the same five channels on each call, so a rescan can be edited without touching
        /// earlier results. "Data Service" has source number 0, which is the case the Force
        /// strategy's label mentions.
        /// </summary>
        static List<Channel> FirstSatScan()
        {
            return new List<Channel>()
            {
                Sat("News 24", 11727001, 101, 10, "Alpha Media", "Astra"),
                Sat("Sport 1", 11727001, 102, 11, "Alpha Media", "Astra"),
                Sat("Radio Wave", 11727001, 103, 12, "Alpha Media", "Astra", EChFlags.Radio),
                Sat("Movies", 12188000, 201, 20, "Beta TV", "Hotbird", EChFlags.Crypted),
                Sat("Data Service", 12188000, 202, 0, "Beta TV", "Hotbird", EChFlags.Data),
            };
        }

        /// <summary>
        /// Wraps the channels in ImportChannelsParams, the form ChannelList.ImportChannels takes.
        /// </summary>
        static void Import(ChannelList list, List<Channel> channels)
        {
            ImportChannelsParams p = new ImportChannelsParams();
            p.Channels.AddRange(channels);
            list.ImportChannels(p);
        }

        static string Describe(Channel ch)
        {
            // One line per channel: the ID as text, the caption, the assigned number, the channel
            // type and the scanner tag.
            return string.Format("{0} \"{1}\" #{2} {3} {4}", ch.m_ID.GetAsString(), ch.m_Caption, ch.m_ChannelNumber, ch.GetChannelType(), ch.m_ScannerTag);
        }

        static void PrintChannels(string title, IEnumerable<Channel> channels)
        {
            Console.WriteLine(title);
            foreach (Channel ch in channels)
                Console.WriteLine("    " + Describe(ch));
        }

        static void PrintTree(string title, ChannelTree tree)
        {
            Console.WriteLine(title);
            PrintNodes(tree.Nodes, "    ");
        }

        /// <summary>
        /// Recurses into folder nodes, printing each folder's name in brackets and indenting its
        /// children four more spaces. A channel node prints its number only when it has a channel
        /// attached.
        /// </summary>
        static void PrintNodes(NodesCollection nodes, string indent)
        {
            foreach (Node n in nodes)
            {
                if (n.Type == Node.EType.Folder)
                {
                    Console.WriteLine(indent + "[" + n.Text + "]");
                    PrintNodes(n.Nodes, indent + "    ");
                }
                else
                    Console.WriteLine(indent + (n.Channel != null ? n.Channel.m_ChannelNumber + " " : "") + n.Text);
            }
        }

        static List<Channel> All(ChannelList list)
        {
            // Both filter arguments are null, so the whole list is returned for ESubListType.All.
            return list.GetSubChannelListProc(ESubListType.All, null, null);
        }

        public static void Run(string folder)
        {
            // The folder must exist before it is wrapped as a PclFolder and used by the list.
            Directory.CreateDirectory(folder);
            PclFolder path = API.Owner.Folder_FromPath(folder);
            Console.WriteLine("== channel database in " + folder);

            // A static option, so it must be set before the import. It also applies to every list
            // created later in this run.
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.Force;
            ChannelList list = new ChannelList(path);
            // Loading from a fresh folder gives an empty list for the imports to fill.
            list.Load(null);
            Import(list, FirstSatScan());
            Import(list, new List<Channel>() { Net("Web TV", 1, "http://tv.example/web.m3u8"), Net("Web Radio", 2, "http://tv.example/radio.mp3", EChFlags.Radio) });
            PrintChannels("import of two devices (numbering strategy Force: source numbers, or 1, 2... where a device lacks them):", All(list));

            // FindBy with number 0 searches by caption. The lowercase text here matches the
            // mixed-case caption "News 24".
            Channel news = list.FindBy(0, "news 24");
            news.m_Caption = "My News";
            // Marks the caption as changed by the user, so the re-import below puts the rescan's
            // new caption "News 24 HD" against this rename.
            news.m_UserChangedFlags |= EUserChangedFlags.Caption;
            news.m_AdditionLinks = new List<AdditionLink>() { new AdditionLink() { m_Url = "http://backup.example/news" } };
            // Stores the edited channel under its own ID. The AdditionLink URL is what the later
            // search by addition link finds.
            list.TryQuickChannelSave(news, news.m_ID, true);
            Console.WriteLine("user renamed \"News 24\" to \"My News\" and gave it a second link");

            // A fresh copy of the first scan, edited into the rescan: Sport 1 removed, two
            // captions changed, and Kids added as SID 203 on the 12188000 transponder.
            List<Channel> rescan = FirstSatScan();
            rescan.RemoveAll(c => c.m_Caption == "Sport 1");
            rescan.Find(c => c.m_Caption == "News 24").m_Caption = "News 24 HD";
            rescan.Find(c => c.m_Caption == "Movies").m_Caption = "Movies Plus";
            rescan.Add(Sat("Kids", 12188000, 203, 21, "Beta TV", "Hotbird"));
            Import(list, rescan);
            PrintChannels("re-import of the satellite (Sport 1 gone, two renamed, Kids new):", All(list));

            // DevIDList null saves every device. bIncludeExt is set, so the addition links are
            // saved as well.
            list.Save(new SaveParameters() { DevIDList = null, bIncludeExt = true });
            Console.WriteLine("saved: " + string.Join(", ", path.GetShortFileNames("Channels-*")));

            // A new list on the same folder sees only what Save wrote, so the searches below test
            // the saved files.
            list = new ChannelList(path);
            list.Load(null);
            Console.WriteLine("loaded back: " + list.GetChannelsCount() + " channels");
            // Looks the channel up under the caption taken from the rescan.
            Channel movies = list.FindBy(0, "Movies Plus");
            Console.WriteLine("find by ID " + movies.m_ID.GetAsString() + ": " + Describe(list.FindChannel(movies.m_ID)));
            Console.WriteLine("find by number 2: " + Describe(list.FindBy(2, null)));
            Console.WriteLine("find by caption \"kids\": " + Describe(list.FindBy(0, "kids")));
            Console.WriteLine("find by URL: " + Describe(list.FindUrlInChannelsAndAdditionsLink("http://tv.example/radio.mp3")));
            Console.WriteLine("find by addition link: " + Describe(list.FindUrlInChannelsAndAdditionsLink("http://backup.example/news")));
            // Both of the example's device ids are passed, and the printed counts show what the
            // call removed.
            Console.WriteLine("DeleteLostChannels: " + list.DeleteLostChannels(new List<uint>() { SatDev, NetDev }) + " removed, " + list.GetChannelsCount() + " left");

            string oldFolder = Path.Combine(folder, "old");
            Directory.CreateDirectory(oldFolder);
            // Tab-separated key=value fields, one channel per line, in the older single-file
            // layout. The second file links a URL to the second channel's ID.
            File.WriteAllLines(Path.Combine(oldFolder, "Channels.dat"), new string[] {
                "id=CHID:00010001:B2EF89:65\ttuner=DVB_S\tcaption=Old One\tnum=1\torignum=1",
                "id=CHID:00010003:1:7\ttuner=DVB_T\tcaption=Old Two\tnum=2\torignum=2",
            });
            File.WriteAllLines(Path.Combine(oldFolder, "AdditionLinks.dat"), new string[] { "CHID:00010003:1:7\thttp://old.example/two" });
            ChannelList oldList = new ChannelList(API.Owner.Folder_FromPath(oldFolder));
            oldList.Load(null);
            PrintChannels("old Channels.dat converted:", All(oldList));
            // File names are sorted so the printout keeps the same order whatever the file system
            // returns.
            Console.WriteLine("    files now: " + string.Join(", ", Directory.GetFiles(oldFolder).Select(Path.GetFileName).OrderBy(s => s)));
            Console.WriteLine("    link kept: " + Describe(oldList.FindUrlInChannelsAndAdditionsLink("http://old.example/two")));

            Console.WriteLine();
            Console.WriteLine("== channel trees");
            // ChannelTree.New asks the providers for a default one; here there are none.
            Providers.ProvidersManager._m = new Providers.ProvidersManager();
            list = new ChannelList(path);
            list.Load(null);
            // Gives two channels nonzero counters, so the Popularity sort below has something to
            // order by.
            list.FindBy(0, "movies plus").m_ChCounter = 5;
            list.FindBy(0, "kids").m_ChCounter = 2;
            UiTree ui = new UiTree();
            ChannelTree tree = new ChannelTree();
            tree.New("Satellite TV", null, null);
            tree.m_Parameters.m_bRadio = false;
            tree.m_Parameters.m_bOther = false;
            // The scan point is built from a satellite channel; together with the radio and other
            // flags turned off, this gives the TV-of-the-satellite tree the label names.
            tree.SetScanPoints(new List<ShortProviderID>() { new ShortProviderID(list.FindBy(0, "kids")) });
            tree.RecreateDynamicTree(All(list));
            list.m_Trees.Add(tree);
            // Attaches UiTree to the tree; selection-based operations such as CopyToText read what
            // UiTree holds.
            list.SetUiChannelTree(ui, tree);
            PrintTree("new tree, TV of the satellite only, sorted by type:", tree);

            // The loop ends with None, so the top level holds channel nodes again. The sort,
            // renumber and selection steps below index those nodes directly and read n.Channel.
            foreach (EGroupType g in new EGroupType[] { EGroupType.Tramsponder, EGroupType.ProviderName, EGroupType.NetworkName, EGroupType.None })
            {
                tree.Regroup(g);
                PrintTree("grouped by " + g + ":", tree);
            }
            // Ends with Type, the order the new tree was printed in.
            foreach (ESortType s in new ESortType[] { ESortType.Caption, ESortType.Number, ESortType.AsInSource, ESortType.Popularity, ESortType.Type })
            {
                tree.Sort2(s);
                Console.WriteLine("sorted by " + s + ": " + string.Join(", ", tree.Nodes.Select(n => n.Text)));
            }
            foreach (ChannelTree.ERenumberMode m in new ChannelTree.ERenumberMode[] { ChannelTree.ERenumberMode.ByIndex, ChannelTree.ERenumberMode.BySid, ChannelTree.ERenumberMode.Clear, ChannelTree.ERenumberMode.BySource })
            {
                tree.RenumberChannels(m);
                Console.WriteLine("renumbered " + m + ": " + string.Join(", ", tree.Nodes.Select(n => n.Channel.m_ChannelNumber + " " + n.Text)));
            }

            // Selects the first and third top-level channels by writing to UiTree directly.
            ui.Selected = new List<Node>() { tree.Nodes[0], tree.Nodes[2] };
            string text = tree.CopyToText();
            Console.Write("copy of two selected channels as text:\n" + text);
            ChannelTree fav = new ChannelTree();
            fav.New("Favourites", null, null);
            list.m_Trees.Add(fav);
            list.SetUiChannelTree(ui, fav);
            // A '>Best' line goes ahead of the copied lines before pasting into the new tree.
            fav.InsertFromText(">Best\n" + text, null, false);
            PrintTree("pasted into a new tree \"Favourites\":", fav);
            // Splitting the copied text on '\n' takes its first two lines, so the pasted text is
            // copied line one, an ID line, then copied line two.
            fav.InsertFromText(text.Split('\n')[0] + "\nCHID:00010001:1:1\n" + text.Split('\n')[1], null, false);
            PrintTree("paste with an unknown ID in the middle stops there:", fav);

            // Switches the UI back to the first tree before deleting from it.
            list.SetUiChannelTree(ui, tree);
            Node first = tree.Nodes[0];
            // Passes an explicit list, so the deletion does not depend on the current UI
            // selection.
            tree.DeleteSelectedOrList(new List<Node>() { first });
            Console.WriteLine("deleted \"" + first.Text + "\": " + string.Join(", ", tree.Nodes.Select(n => n.Text)) + "; deleted list: " + string.Join(", ", tree.GetDeletedChannels().Select(c => c.m_Caption)));
            tree.UndeleteChannels(tree.GetDeletedChannels());
            Console.WriteLine("undeleted: " + string.Join(", ", tree.Nodes.Select(n => n.Text)));
            // Undoes the last step recorded in the tree's history, which follows the undelete.
            tree.m_History.Undo();
            Console.WriteLine("undo: " + string.Join(", ", tree.Nodes.Select(n => n.Text)));

            // Regrouped by provider before saving, so the reloaded tree's top level holds folders.
            // The next/previous check at the end indexes into them.
            tree.Regroup(EGroupType.ProviderName);
            tree.Save(null);
            list = new ChannelList(path);
            list.Load(null);
            // Selects the reloaded tree by caption; the printout gives how many trees the folder
            // holds.
            ChannelTree loaded = list.m_Trees.Find(t => t.GetTreeCaption() == "Satellite TV");
            PrintTree("saved and loaded back (" + list.m_Trees.Count + " trees in the folder):", loaded);

            Console.WriteLine("find number 10: " + loaded.FindBy(10, null).Text + "; find caption \"MOVIES PLUS\": " + loaded.FindBy(0, "MOVIES PLUS").Text);
            Node strict = null;
            ChannelTree masked = new ChannelTree();
            // A copy filtered by number 2. Any exact match is returned through strict, which is
            // reset before the next call.
            masked.CopyFrom(loaded, 2, null, ref strict);
            PrintTree("copy masked by number 2 (exact match: " + (strict == null ? "none" : strict.Text) + "):", masked);
            strict = null;
            masked.CopyFrom(loaded, 0, "MOV", ref strict);
            PrintTree("copy masked by text \"MOV\":", masked);

            // Takes the last channel of the last folder and the first channel of the first folder,
            // the two ends of the whole tree.
            Node last = loaded.Nodes[loaded.Nodes.Count - 1].Nodes.Last();
            Console.WriteLine("next after the last \"" + last.Text + "\": " + loaded.GetGlobalNextNode(last).Text
                + "; previous before the first \"" + loaded.Nodes[0].Nodes[0].Text + "\": " + loaded.GetGlobalPrevNode(loaded.Nodes[0].Nodes[0]).Text);
        }
    }
}
