/*
 * Exercises ChannelList as a channel store: each test gets a list over a folder returned through
 * dir from the Fx helpers, imports scans into it, then checks lookups, rescan tagging, numbering,
 * deletion and the per-device files. Several tests build a second ChannelList over the same folder
 * and call Load to prove what was written to disk; Load also makes the loaded list ChannelList._m.
 * ChListOptions._m is shared static state that some tests switch to the Force numbering strategy
 * before importing, and the numbers they assert depend on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BaseTypes;
using ChList;
using NoPCL;
using Xunit;

namespace Tests.Channels
{
    /// <summary>
    /// The channel database through ChannelList.
    /// </summary>
    public class ChannelDatabaseTests
    {
        /// <summary>
        /// Checks how a rescan is merged. News, renamed by the scan, keeps the caption the user
        /// gave it and stays the same object. Movies, renamed by the scan, is tagged Updated.
        /// Sport, absent from the scan, is kept but tagged Lost. Kids is added as New. Web, which
        /// is not in the satellite scan, keeps its New tag. Seven channels plus Kids gives eight.
        /// </summary>
        [Fact]
        public void Reimport_AddsNew_MarksMissingLost_UpdatesRenamed_KeepsUserCaption()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            Assert.Equal(7, list.GetChannelsCount());
            // A fresh import tags every channel New, which is the baseline the later tags are
            // compared with.
            Assert.All(Fx.All(list), c => Assert.Equal(Channel.EScannerTag.New, c.m_ScannerTag));

            ChannelTree tree = Fx.Tree(list);
            Channel news = list.FindBy(0, "News");
            // The rename goes through the tree before the rescan, so the later caption check shows
            // that a user caption outranks the scanned "News HD".
            tree.OnRename(tree.FindChannel(news), "My News");

            List<Channel> rescan = Fx.SatScan();
            rescan.RemoveAll(c => c.m_Caption == "Sport");
            rescan.Find(c => c.m_Caption == "News").m_Caption = "News HD";
            rescan.Find(c => c.m_Caption == "Movies").m_Caption = "Movies Plus";
            rescan.Add(Fx.Sat("Kids", 12188000, 203));
            Fx.Import(list, rescan);

            Assert.Equal("My News", news.m_Caption);
            // The same instance under the same ID shows the import matched News by ID and updated
            // it rather than adding a second channel.
            Assert.Same(news, list.FindChannel(news.m_ID));
            Assert.Equal(Channel.EScannerTag.Updated, list.FindBy(0, "Movies Plus").m_ScannerTag);
            Assert.Equal(Channel.EScannerTag.Lost, list.FindBy(0, "Sport").m_ScannerTag);
            Assert.Equal(Channel.EScannerTag.New, list.FindBy(0, "Kids").m_ScannerTag);
            Assert.Equal(Channel.EScannerTag.New, list.FindBy(0, "Web").m_ScannerTag);
            Assert.Equal(8, list.GetChannelsCount());
            // The tree was built before the import, yet it finds Kids, so an import reaches trees
            // that already exist.
            Assert.Equal("Kids", tree.FindBy(0, "Kids").Text);
        }

        /// <summary>
        /// A null DevIDList saves every device, and the file names carry each device ID in hex. A
        /// fresh list then loads all seven channels and the addition link back from those files.
        /// </summary>
        [Fact]
        public void SaveAndLoad_PerDeviceFilesWithLinks()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            Channel news = list.FindBy(0, "News");
            news.m_AdditionLinks = new List<AdditionLink>() { new AdditionLink() { m_Url = "http://backup.example/news" } };
            // A tab in the caption must come back unchanged. The old-format lines in
            // OldSingleFile_IsConvertedAndItsFilesRemoved use tab as the field separator.
            news.m_Caption = "Tab\there";
            list.Save(new SaveParameters() { DevIDList = null, bIncludeExt = true });

            Assert.True(File.Exists(Path.Combine(dir, "Channels-00010001--.dat")));
            Assert.True(File.Exists(Path.Combine(dir, "Channels-80000002--.dat")));

            ChannelList loaded = new ChannelList(API.Owner.Folder_FromPath(dir));
            loaded.Load(null);
            // Load installs the loaded list as the shared ChannelList._m.
            Assert.Same(loaded, ChannelList._m);
            Assert.Equal(7, loaded.GetChannelsCount());
            Channel back = loaded.FindChannel(news.m_ID);
            Assert.Equal("Tab\there", back.m_Caption);
            Assert.Equal(11727000, back.m_Frequency);
            Assert.Equal(EChannelType.Radio, loaded.FindBy(0, "radio").GetChannelType());
            // The link saved with bIncludeExt resolves back to the loaded channel, not to a copy.
            Assert.Same(back, loaded.FindUrlInChannelsAndAdditionsLink("http://backup.example/news"));
        }

        /// <summary>
        /// FindBy matches captions without regard to case ("MOVIES" finds Movies) and finds Sport
        /// by number 11 alone. A URL finds the channel that carries it. FindChannel also compares
        /// the device, so Movies' ID with device 7 finds nothing.
        /// </summary>
        [Fact]
        public void Find_ByIdNumberCaptionAndUrl()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            Channel movies = list.FindBy(0, "MOVIES");
            Assert.Equal("Movies", movies.m_Caption);
            Assert.Same(movies, list.FindChannel(movies.m_ID));
            Assert.Equal("Sport", list.FindBy(11, null).m_Caption);
            Assert.Equal("Web Radio", list.FindUrlInChannelsAndAdditionsLink("http://tv.example/radio").m_Caption);
            Assert.Null(list.FindUrlInChannelsAndAdditionsLink("http://tv.example/none"));
            ChannelID other = movies.m_ID;
            other.m_DevID = new DeviceID(7);
            Assert.Null(list.FindChannel(other));
        }

        /// <summary>
        /// With no tree shown, CurrentChannelList yields all seven channels. Once a tree tied to a
        /// UiTree exists, it yields that tree's channels, so deleting News there drops the count to
        /// six.
        /// </summary>
        [Fact]
        public void CurrentChannelList_IsTheShownTreeOrEveryChannel()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            var current = BaseTypes.ChannelsTreeFormat.ESubListType.CurrentChannelList;
            Assert.Equal(7, list.GetSubChannelListProc(current, null, null).Count);
            ChannelTree tree = Fx.Tree(list, new UiTree());
            tree.DeleteSelectedOrList(new List<Node>() { tree.FindBy(0, "News") });
            List<Channel> shown = list.GetSubChannelListProc(current, null, null);
            Assert.Equal(6, shown.Count);
            Assert.DoesNotContain(list.FindBy(0, "News"), shown);
        }

        /// <summary>
        /// Moves the third and fourth scanned channels (Radio and Movies) to position 130, so one
        /// satellite device holds channels at two scan points.
        /// </summary>
        static List<Channel> TwoPointScan()
        {
            List<Channel> scan = Fx.SatScan();
            scan[2].m_Position = scan[3].m_Position = 130;
            return scan;
        }

        /// <summary>
        /// The third import leaves out Sport and Radio, so those two are removed and four channels
        /// remain. Sport also leaves the tree. Web, on the network device, is not counted. Removing
        /// both satellite scan points (an Fx.Sat channel's point and Movies' point 130) then makes
        /// News, Movies and Data lost, so three more go and only Web stays.
        /// </summary>
        [Fact]
        public void DeleteLostChannels_RemovesThemFromGroupsAndTrees_ForEveryScanPointOfADevice()
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            Fx.Import(list, TwoPointScan());
            Fx.Import(list, new[] { Fx.Net("Web", 1, "http://tv.example/web") });
            ChannelTree tree = Fx.Tree(list);
            // This import holds only satellite channels, so only satellite channels can turn Lost.
            Fx.Import(list, TwoPointScan().Where(c => c.m_Caption != "Sport" && c.m_Caption != "Radio"));

            Assert.Equal(2, list.DeleteLostChannels(new List<uint>() { Fx.SatDev, Fx.NetDev }));
            Assert.Equal(4, list.GetChannelsCount());
            Assert.Null(list.FindBy(0, "Sport"));
            Assert.Null(tree.FindBy(0, "Sport"));
            Assert.NotNull(tree.FindBy(0, "News"));

            list.RemoveScanPointsFromBase(new List<ShortProviderID>() { new ShortProviderID(Fx.Sat("", 0, 0)), new ShortProviderID(list.FindBy(0, "Movies")) });
            Assert.Equal(3, list.DeleteLostChannels(new List<uint>() { Fx.SatDev }));
            Assert.Equal("Web", Fx.All(list).Single().m_Caption);
        }

        /// <summary>
        /// The result list is cleared before each call so every count reflects one call. A second
        /// call after Clear still finds the single IPTV News. Adding "NEWS" raises the count to
        /// two, so the name match ignores case.
        /// </summary>
        [Fact]
        public void ChannelsWithSameName_FollowTheList()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            Fx.Import(list, new[] { Fx.Net("News", 3, "http://tv.example/news") });
            Channel news = list.FindBy(0, "News");
            List<Channel> same = new List<Channel>();
            list.GetAllChannelsWithSameName(news, same);
            same.Clear();
            list.GetAllChannelsWithSameName(news, same);
            Assert.Equal("http://tv.example/news", same.Single().m_Url);

            Fx.Import(list, new[] { Fx.Net("NEWS", 4, "http://tv.example/news2") });
            same.Clear();
            list.GetAllChannelsWithSameName(news, same);
            Assert.Equal(2, same.Count);
        }

        /// <summary>
        /// Under Force, when every channel has a source number, those numbers are used (News 10,
        /// Movies 20). If any channel lacks one, channels are numbered 1, 2, 3, 4 in import order.
        /// Data stays 0 in both rows.
        /// </summary>
        [Theory]
        [InlineData(true, "News=10 Sport=11 Radio=12 Movies=20 Data=0")]
        [InlineData(false, "News=1 Sport=2 Radio=3 Movies=4 Data=0")]
        public void NumberingStrategy_SourceNumbersOrSequential(bool allHaveSourceNumbers, string expected)
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.Force;
            List<Channel> scan = Fx.SatScan();
            // Clearing Sport's source number alone is enough to switch the whole import to
            // sequential numbers.
            if (!allHaveSourceNumbers)
                scan[1].m_OrigenalChannelNumber = 0;
            Fx.Import(list, scan);
            Assert.Equal(expected, string.Join(" ", Fx.All(list).Select(c => c.m_Caption + "=" + c.m_ChannelNumber)));
        }

        /// <summary>
        /// A number flagged with EUserChangedFlags.Number survives Force (News stays 99) while
        /// Sport still gets 11. The satellite device, whose channels were renumbered, is added to
        /// sp.DevIDList for saving.
        /// </summary>
        [Fact]
        public void NumberingStrategy_KeepsNumbersTheUserSet()
        {
            string dir;
            ChannelList list = Fx.NewList(out dir);
            Fx.Import(list, Fx.SatScan());
            Channel news = list.FindBy(0, "News");
            news.m_ChannelNumber = 99;
            news.m_UserChangedFlags |= EUserChangedFlags.Number;
            ChListOptions._m.m_ChNumberStrategy = ChListOptions.EChNumberStrategy.Force;
            SaveParameters sp = new SaveParameters();
            list.ApplyChNumberStrategy(ChListOptions._m.m_ChNumberStrategy, sp);
            Assert.Equal(99, news.m_ChannelNumber);
            Assert.Equal(11, list.FindBy(0, "Sport").m_ChannelNumber);
            Assert.Equal(new List<uint>() { Fx.SatDev }, sp.DevIDList);
        }

        /// <summary>
        /// Load splits one old Channels.dat, including its blank line, into one .dat per device.
        /// The addition links become a .ext file only for device 5, which has them. All three old
        /// files are removed. Reloading gives One before Two, although Two was written first.
        /// </summary>
        [Fact]
        public void OldSingleFile_IsConvertedAndItsFilesRemoved()
        {
            string dir = Fx.NewFolder();
            File.WriteAllLines(Path.Combine(dir, "Channels.dat"), new string[] {
                "id=CHID:00000005:1:2\ttuner=DVB_T\tcaption=Two\tnum=2",
                "",
                "id=CHID:00000003:1:1\ttuner=DVB_T\tcaption=One\tnum=1",
            });
            File.WriteAllLines(Path.Combine(dir, "AdditionLinks.dat"), new string[] { "CHID:00000005:1:2\thttp://two.example/a" });
            File.WriteAllText(Path.Combine(dir, "XmlTvRelations.dat"), "x");

            ChannelList list = new ChannelList(API.Owner.Folder_FromPath(dir));
            list.Load(null);

            Assert.Equal(new[] { "Channels-00000003--.dat", "Channels-00000005--.dat", "Channels-00000005--.ext" },
                Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(s => s).ToArray());
            ChannelList again = new ChannelList(API.Owner.Folder_FromPath(dir));
            again.Load(null);
            Assert.Equal("One Two", string.Join(" ", Fx.All(again).Select(c => c.m_Caption)));
            Assert.Equal("Two", again.FindUrlInChannelsAndAdditionsLink("http://two.example/a").m_Caption);
        }

        /// <summary>
        /// Load drops the channels of the unparsable device file and deletes that file. Two of the
        /// seven channels go, leaving five.
        /// </summary>
        [Fact]
        public void BrokenGroupFile_IsDroppedAndDeletedOnLoad()
        {
            string dir;
            ChannelList list = Fx.Filled(out dir);
            list.Save(new SaveParameters() { DevIDList = null });
            File.WriteAllText(Path.Combine(dir, "Channels-80000002--.dat"), "not a channel list");

            ChannelList loaded = new ChannelList(API.Owner.Folder_FromPath(dir));
            loaded.Load(null);
            Assert.Equal(5, loaded.GetChannelsCount());
            Assert.False(File.Exists(Path.Combine(dir, "Channels-80000002--.dat")));
        }

        /// <summary>
        /// CompareIDes ignores the device; CompareIDstrict does not, and it orders SID 101 before
        /// 102. GetAsString yields text that IsChannelID accepts and PutFromString reads back
        /// exactly. Folder lines, strings with too few fields, malformed fields and the empty
        /// string are rejected.
        /// </summary>
        [Fact]
        public void ChannelID_CompareAndTextForm()
        {
            Channel a = Fx.Sat("A", 11727000, 101);
            ChannelID onOtherDevice = a.m_ID;
            onOtherDevice.m_DevID = new DeviceID(Fx.NetDev);
            Assert.Equal(0, a.m_ID.CompareIDes(onOtherDevice));
            Assert.NotEqual(0, a.m_ID.CompareIDstrict(onOtherDevice));
            Assert.True(a.m_ID.CompareIDstrict(Fx.Sat("B", 11727000, 102).m_ID) < 0);
            Assert.True(new ChannelID().IsEmpty());
            Assert.False(a.m_ID.IsEmpty());

            string s = a.m_ID.GetAsString();
            Assert.True(ChannelID.IsChannelID(s));
            ChannelID back = new ChannelID();
            back.PutFromString(s);
            Assert.Equal(0, back.CompareIDstrict(a.m_ID));
            foreach (string bad in new[] { ">Folder", "CHID:1:2", "CHID:1:2:X", "CHID:1:2:FFFFF", "" })
                Assert.False(ChannelID.IsChannelID(bad), bad);
        }
    }
}
