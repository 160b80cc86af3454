/*
 * Exercises the transponder-list layer end to end. Most tests write bundled ("app") and user list
 * files into a fresh temp folder, point PEMain.st at it, and build a new MuxTablesManager. They
 * then check captions, list IDs, loaded rows and saved user lists. Manager must run after the
 * files are written, because later writes are only seen after Refresh. Load, Row, Captions and
 * Urls flatten results so expectations can be compared as strings or arrays. The last tests check
 * CTransponderListID, ListInfo and ChannelTree directly, and every test overwrites the static
 * PEMain.st, MuxTablesManager._m or ProvidersManager._m.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using BaseTypes;
using Providers;
using Providers.Satellite;
using Providers.Satellite.TranspondersBase;
using Xunit;

namespace Tests.Transponders
{
    /// <summary>
    /// Transponder lists through MuxTablesManager as a scanning screen uses them, on bundled ("app")
    /// and user Transponders folders written into a temp folder.
    /// </summary>
    public class TranspondersTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own randomly named
        /// folder and the tests cannot see each other's files.
        /// </summary>
        readonly string m_Root = Path.Combine(Path.GetTempPath(), "tr-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// App and User mirror the two roots set in SetFolders, with the Transponders subfolder
        /// appended; list files only take effect when they are written under these paths.
        /// </summary>
        string App { get { return Path.Combine(m_Root, "app", "Transponders"); } }
        string User { get { return Path.Combine(m_Root, "user", "Transponders"); } }

        public TranspondersTests()
        {
            // Mono builds MuxTablesManager._m while compiling the first method that names the
            // class, and that instance reads PEMain.st, so it is set here, before any test body.
            SetFolders(m_Root);
        }

        public void Dispose()
        {
            // Failures are swallowed so that a failed cleanup cannot turn a passing test into a
            // failure.
            try { Directory.Delete(m_Root, true); } catch (Exception) { }
        }

        static void SetFolders(string root)
        {
            // Replaces the global engine with one whose bundled root is root/app and whose
            // writable data root is root/user.
            PEMain.st = new PEMain { InitParameters = new ProvidersEngine.InitParameters {
                ApplicationRootPath = NoPCL.API.Owner.Folder_FromPath(Path.Combine(root, "app")),
                ApplicationDataPath = NoPCL.API.Owner.Folder_FromPath(Path.Combine(root, "user")) } };
        }

        /// <summary>
        /// NoInlining keeps the MuxTablesManager references inside this method rather than inside
        /// the calling test body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        MuxTablesManager Manager()
        {
            CPC.Customization.GlobalCPC.CpcPlatform = CPC.Customization.ECpcPlatform.Windows;
            // PEMain.st is static and shared, so it is set again right before construction to be
            // sure the new manager reads this test's folders.
            SetFolders(m_Root);
            // Assigning the static _m makes code that reads the shared instance see this fresh
            // manager and its freshly read lists.
            return MuxTablesManager._m = new MuxTablesManager();
        }

        static string Write(string dir, string name, params string[] lines)
        {
            // The folder chain is created first so callers can name nested folders such as
            // CabFiles; any existing file is overwritten, and the path is returned so timestamps
            // can be changed.
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        static List<TransponderInfo> Load(MuxTablesManager m, CTransponderListID id, bool original = false, uint dev = 0)
        {
            // The request starts with an empty result list. With original true, m_bForceOrigenal
            // makes the load skip a saved user list and return the bundled rows. dev matters for
            // IPTV lists bound to a provider: device 7 returns rows and device 8 returns none.
            LoadTranspondersListParams p = new LoadTranspondersListParams(new DeviceID(dev), id, new List<TransponderInfo>());
            p.m_bForceOrigenal = original;
            m.LoadTranspondersList(p);
            return p.m_ResultList;
        }

        static string Captions(List<ListInfo> l)
        {
            List<string> s = new List<string>();
            foreach (ListInfo i in l)
                s.Add(i.Caption);
            return string.Join("|", s);
        }

        void WriteSatellites()
        {
            // all.list is older than 0192.ini, so 0192 reads its .ini and 0130 reads all.list.
            string all = Write(App, "all.list", "[List]", "0130=Hot Bird", "0192=Astra in all.list", "[0130]", "0=1", "1=10719,V,27500,56");
            // The file is back-dated one hour so 0192.ini is the newer of the two files.
            File.SetLastWriteTimeUtc(all, DateTime.UtcNow.AddHours(-1));
            // The four rows mix a MHz row, a row already in kHz and sps, a row with polarization
            // letter L and a trailing ";" name, and an R row marked S2.
            Write(App, "0192.ini", "[SATTYPE]", "1=0192", "2=Astra", "[DVB]", "0=4",
                "1=11229,V,22000,23,NBC_8PSK,p:on,r:35", "2=11778000,H,27500000,910,16APSK,p:off,r:20,r:25,mis", "3=12188,L,27500;name after semicolon", "4=10714,R,22000,99,S2");
            // This file has only a caption and no [DVB] rows; its name gives a western, negative
            // position of -300.
            Write(App, "-0300.ini", "[SATTYPE]", "2=Intelsat West");
        }

        [Fact]
        public void SatelliteListsNamesAndIds()
        {
            WriteSatellites();
            MuxTablesManager m = Manager();

            // Lists come back ordered by position (-300, 130, 192). Hot Bird comes only from the
            // [List] section of all.list, while Astra's caption comes from 0192.ini rather than
            // from the all.list entry.
            Assert.Equal("Intelsat West|Hot Bird|Astra", Captions(m.GetListByType(ETunerTypes.DVB_S)));
            List<int> pos;
            // Positions are formatted as degrees with E or W, so -300 gives " 30.0W" and 192 gives
            // " 19.2E"; pos returns the raw positions in the same order.
            Assert.Equal(new[] { " 30.0W : Intelsat West", " 13.0E : Hot Bird", " 19.2E : Astra" }, m.GetSatNames(ETunerTypes.DVB_S, out pos));
            Assert.Equal(new[] { -300, 130, 192 }, pos);
            // The short form has no space after the colon; an unknown position returns a fixed
            // text rather than null.
            Assert.Equal("19.2E :Astra", m.GetSatelliteName(192, true));
            Assert.Equal("satellite name not founded", m.GetSatelliteName(100, false));
            Assert.Equal(130, m.GetUriBySatelliteName(ETunerTypes.DVB_S, "Hot Bird").SatPosition);
            // The name lookup is case-sensitive, so "hot bird" yields an empty ID.
            Assert.True(m.GetUriBySatelliteName(ETunerTypes.DVB_S, "hot bird").IsEmpty());
        }

        [Fact]
        public void SatelliteLoadReadsFlagsAndPicksNewerFile()
        {
            WriteSatellites();
            MuxTablesManager m = Manager();

            List<TransponderInfo> l = Load(m, new CTransponderListID(ETunerTypes.DVB_S, 192));
            Assert.Equal(4, l.Count);
            // Trace: "11229,V,22000,23,..." loads as 11229000 kHz, vertical, 22000000 sps and
            // FEC_2_3. "11778000" loads unchanged, so values already in kHz are kept. Row 3 (L)
            // reads as not vertical with FEC_AUTO and QPSK, and row 4 (R) as vertical, with "S2"
            // giving mNBC_8PSK.
            Assert.Equal(new object[] { 11229000, true, 22000000, EFecValues.FEC_2_3, EModulationValues.mNBC_8PSK, EPilotValues.On, ERollOffValues.r35 }, Row(l[0]));
            Assert.Equal(new object[] { 11778000, false, 27500000, EFecValues.FEC_9_10, EModulationValues.m16APSK, EPilotValues.Off, ERollOffValues.r25 }, Row(l[1]));
            Assert.Equal(new object[] { 12188000, false, 27500000, EFecValues.FEC_AUTO, EModulationValues.mQPSK, EPilotValues.NotDefined, ERollOffValues.NotDefined }, Row(l[2]));
            Assert.Equal(new object[] { 10714000, true, 22000000, EFecValues.FEC_AUTO, EModulationValues.mNBC_8PSK, EPilotValues.NotDefined, ERollOffValues.NotDefined }, Row(l[3]));

            // 0130 has no .ini of its own, so its rows come from the [0130] section of all.list:
            // 10719 becomes 10719000.
            Assert.Equal(10719000, Load(m, new CTransponderListID(ETunerTypes.DVB_S, 130))[0].m_Frequency);
            // Once all.list is newer than the .ini, the satellite's section of all.list is read.
            File.SetLastWriteTimeUtc(Path.Combine(App, "all.list"), DateTime.UtcNow.AddHours(1));
            // all.list has no [0192] section, so the list is empty. The same manager sees the new
            // timestamp, so file age is checked at load time.
            Assert.Empty(Load(m, new CTransponderListID(ETunerTypes.DVB_S, 192)));
        }

        static object[] Row(TransponderInfo t)
        {
            DvbModulationPack p = t.m_DvbModulationPack;
            return new object[] { t.m_Frequency, t.m_IsVertPol, t.m_SymbolRate, p.FEC, p.Modulation, p.Pilot, p.RollOff };
        }

        void WriteBlockLists()
        {
            // A blank line ends a block. Rows with zero frequency or zero symbol rate are dropped,
            // leaving 346000 and 362000. "qam256" parses as m256QAM. The Nowhere block has no
            // region line and is not listed, while the uppercase "REGION:" is accepted and, with
            // no city, gives the caption "Sweden".
            Write(Path.Combine(App, "CabFiles"), "all.list", "region:Norway", "city:Oslo", "346000,6900,64QAM", "0,6900,64QAM", "354000,0,64QAM", "362000,6875,qam256", "",
                "city:Nowhere", "370000,6900,64QAM", "", "REGION:Sweden", "378000,6875,256QAM");
            // "; comment" lines are skipped. The second field becomes 8000000 from "8", 7000000
            // from "7" and 8000000 from "8000", and a third field becomes the channel name. DVB_T
            // and ISDB_T both read these files.
            Write(Path.Combine(App, "TerFiles"), "all.list", "region:UK", "city:London", "; comment", "474000,8,Ch21", "682000,7", "", "region:Spain", "490000,8000,Ch23");
            // ATSC lists come from list.txt; the assert shows "64QAM" read both as the modulation
            // and as the channel name.
            Write(Path.Combine(App, "ATSC"), "list.txt", "region:USA", "57028,5381,64QAM");
        }

        /// <summary>
        /// Region IDs are lowercase "region##city", and a region without a city ends in "##", as in
        /// "spain##".
        /// </summary>
        [Theory]
        [InlineData(ETunerTypes.DVB_C, "Norway - Oslo|Sweden", "Norway - Oslo", "norway##oslo", "346000/6900000/m64QAM;362000/6875000/m256QAM")]
        [InlineData(ETunerTypes.DVB_T, "UK - London|Spain", "UK - London", "uk##london", "474000/8000000/NotDefined/Ch21;682000/7000000/NotDefined")]
        [InlineData(ETunerTypes.ISDB_T, "UK - London|Spain", "Spain", "spain##", "490000/8000000/NotDefined/Ch23")]
        [InlineData(ETunerTypes.ATSC, "USA", "USA", "usa##", "57028/5381000/m64QAM/64QAM")]
        public void RegionListsAndLoad(ETunerTypes type, string captions, string pick, string id, string rows)
        {
            WriteBlockLists();
            MuxTablesManager m = Manager();

            Assert.Equal(captions, Captions(m.GetListByType(type)));
            List<int> pos;
            Assert.Equal(captions.Split('|'), m.GetSatNames(type, out pos));
            CTransponderListID lid = m.GetUriBySatelliteName(type, pick);
            Assert.Equal(id, lid.GetIDForTransponderListsBase());

            List<string> got = new List<string>();
            foreach (TransponderInfo t in Load(m, lid))
                got.Add(string.Format("{0}/{1}/{2}", t.m_Frequency, t.m_SymbolRate, t.m_DvbModulationPack.Modulation) + (type == ETunerTypes.DVB_C || string.IsNullOrEmpty(t.m_ChName) ? "" : "/" + t.m_ChName));
            Assert.Equal(rows, string.Join(";", got));
        }

        [Fact]
        public void IptvListsSkipLocalCopiesAndPutUserFirst()
        {
            Write(Path.Combine(App, "IPTV"), "News - World.m3u", "#EXTM3U");
            Write(Path.Combine(App, "IPTV"), "Sport.m3u8", "#EXTM3U");
            // ".localcopy.m3u" files are skipped while .m3u8 is accepted; the user's Mine list is
            // listed before the bundled ones.
            Write(Path.Combine(App, "IPTV"), "Sport.localcopy.m3u", "#EXTM3U");
            Write(Path.Combine(User, "IPTV"), "Mine.m3u", "#EXTM3U");
            MuxTablesManager m = Manager();

            Assert.Equal("Mine|News - World|Sport", Captions(m.GetListByType(ETunerTypes.IPTV)));
            // An IPTV list ID is the bare file name without its extension.
            Assert.Equal("News - World", m.GetUriBySatelliteName(ETunerTypes.IPTV, "News - World").GetIDForTransponderListsBase());
            // A "~" URI whose parts are joined by "##" maps back to the caption "News - World"; an
            // unknown URI is returned unchanged.
            Assert.Equal("News - World", m.GetCaptionByUri(ETunerTypes.IPTV, "~News##World##"));
            Assert.Equal("~none", m.GetCaptionByUri(ETunerTypes.IPTV, "~none"));
        }

        [Fact]
        public void SaveWritesUserListAndReloadReturnsItUnlessOriginalForced()
        {
            WriteSatellites();
            WriteBlockLists();
            // The first URL carries an EXTINF name, and the comma inside the quoted group-title
            // does not cut that name. The bare URL gets the URL itself as its name, as the assert
            // at 211 shows.
            Write(Path.Combine(App, "IPTV"), "News.m3u", "#EXTM3U", "#EXTINF:-1 group-title=\"News, World\",World News", "http://example.invalid/news.ts", "http://example.invalid/bare.ts");
            MuxTablesManager m = Manager();
            ProvidersManager._m = new ProvidersManager();
            // Binds the News IPTV list to device 7, which is why Load returns rows for device 7
            // and none for device 8.
            ProvidersManager._m.AddProvider(new CustomListProvider { m_DeviceID = new DeviceID(7), m_TransponderListID = new CTransponderListID(ETunerTypes.IPTV, "News") });

            CTransponderListID sat = new CTransponderListID(ETunerTypes.DVB_S, 192);
            List<TransponderInfo> l = Load(m, sat);
            l.RemoveAt(3);
            l.RemoveAt(2);
            l[1].m_DvbModulationPack.Modulation = EModulationValues.mQPSK;
            l[0].m_S2Ext.MultiInputStreamIDCtl = true;
            // Saving a satellite list writes <position>.UserList straight into the user
            // Transponders folder.
            m.SaveTranspondersList(l, sat);
            Assert.True(File.Exists(Path.Combine(User, "0192.UserList")));
            List<TransponderInfo> back = Load(m, sat);
            Assert.Equal(2, back.Count);
            Assert.Equal(Row(l[0]), Row(back[0]));
            Assert.True(back[0].m_S2Ext.MultiInputStreamIDCtl);
            // The MIS flag on row 0 survives the round trip. Row 1, changed to QPSK, reads back
            // with pilot and roll-off NotDefined although it was saved with Off and r25.
            Assert.Equal(new object[] { 11778000, false, 27500000, EFecValues.FEC_9_10, EModulationValues.mQPSK, EPilotValues.NotDefined, ERollOffValues.NotDefined }, Row(back[1]));
            // Forcing the original ignores the user list and returns all four bundled rows.
            Assert.Equal(4, Load(m, sat, true).Count);

            foreach (ETunerTypes type in new[] { ETunerTypes.DVB_C, ETunerTypes.DVB_T })
            {
                // Takes the first region list of each type: shift one frequency by 8000, drop a
                // row and save. The reload then has one row with the channel name kept, and the
                // forced original still has two.
                CTransponderListID id = m.GetListByType(type)[0].m_ID;
                l = Load(m, id);
                l[0].m_Frequency += 8000;
                l.RemoveAt(1);
                m.SaveTranspondersList(l, id);
                back = Load(m, id);
                Assert.Single(back);
                Assert.Equal(new object[] { l[0].m_Frequency, l[0].m_SymbolRate, l[0].m_DvbModulationPack.Modulation, l[0].m_ChName }, new object[] { back[0].m_Frequency, back[0].m_SymbolRate, back[0].m_DvbModulationPack.Modulation, back[0].m_ChName });
                Assert.Equal(2, Load(m, id, true).Count);
            }

            CTransponderListID news = new CTransponderListID(ETunerTypes.IPTV, "News");
            l = Load(m, news, false, 7);
            Assert.Equal("World News=http://example.invalid/news.ts;http://example.invalid/bare.ts=http://example.invalid/bare.ts", Urls(l));
            Assert.Empty(Load(m, news, false, 8));
            l.RemoveAt(1);
            l.Add(new TransponderInfo { m_ChName = "Weather", m_Url = "http://example.invalid/weather.ts" });
            // Saving an IPTV list writes an .m3u of the same name under the user IPTV folder, and
            // later loads for device 7 read that file.
            m.SaveTranspondersList(l, news);
            Assert.True(File.Exists(Path.Combine(User, "IPTV", "News.m3u")));
            Assert.Equal("World News=http://example.invalid/news.ts;Weather=http://example.invalid/weather.ts", Urls(Load(m, news, false, 7)));
        }

        static string Urls(List<TransponderInfo> l)
        {
            List<string> s = new List<string>();
            foreach (TransponderInfo t in l)
                s.Add(t.m_ChName + "=" + t.m_Url);
            return string.Join(";", s);
        }

        [Fact]
        public void UserAllListReplacesBundledAndRefreshRereads()
        {
            WriteBlockLists();
            MuxTablesManager m = Manager();
            Assert.Equal("Norway - Oslo|Sweden", Captions(m.GetListByType(ETunerTypes.DVB_C)));

            // The user all.list is written after the manager was built, so captions stay unchanged
            // until Refresh.
            Write(Path.Combine(User, "CabFiles"), "all.list", "region:Finland", "city:Turku", "306000,6900,128QAM");
            Assert.Equal("Norway - Oslo|Sweden", Captions(m.GetListByType(ETunerTypes.DVB_C)));
            m.Refresh();
            // After Refresh the user file replaces the bundled one entirely; Norway and Sweden are
            // not merged in.
            Assert.Equal("Finland - Turku", Captions(m.GetListByType(ETunerTypes.DVB_C)));
        }

        [Fact]
        public void MissingFoldersGiveEmptyLists()
        {
            MuxTablesManager m = Manager();
            foreach (ETunerTypes type in new[] { ETunerTypes.DVB_S, ETunerTypes.DVB_C, ETunerTypes.DVB_T, ETunerTypes.ATSC, ETunerTypes.IPTV, ETunerTypes.AnalogTV })
                Assert.Empty(m.GetListByType(type));
            Assert.Null(m.GetListByType(ETunerTypes.OnlineTV));
            // Loading IDs that have no files returns an empty list rather than failing.
            Assert.Empty(Load(m, new CTransponderListID(ETunerTypes.DVB_C, "norway##oslo")));
            Assert.Empty(Load(m, new CTransponderListID(ETunerTypes.DVB_S, 192)));
        }

        /// <summary>
        /// Satellite IDs compare by number, so "192" matches "0192", and the file ID is padded to
        /// four digits while five digits stay as written. Region IDs compare ignoring case but keep
        /// their case in the file ID. Different tuner types never match, and CompareTo gives -1.
        /// </summary>
        [Theory]
        [InlineData(ETunerTypes.DVB_S, "192", ETunerTypes.DVB_S, "0192", true, "0192")]
        [InlineData(ETunerTypes.DVB_S, "12345", ETunerTypes.DVB_S, "12345", true, "12345")]
        [InlineData(ETunerTypes.DVB_C, "North##Oslo", ETunerTypes.DVB_C, "north##oslo", true, "North##Oslo")]
        [InlineData(ETunerTypes.DVB_C, "north##oslo", ETunerTypes.DVB_T, "north##oslo", false, "north##oslo")]
        public void ListIdsCompareAndFormat(ETunerTypes t1, string v1, ETunerTypes t2, string v2, bool same, string fileId)
        {
            CTransponderListID a = new CTransponderListID(t1, v1), b = new CTransponderListID(t2, v2);
            Assert.Equal(same, a.IsSame(b));
            Assert.Equal(same ? 0 : -1, a.CompareTo(b));
            Assert.Equal(fileId, a.GetIDForTransponderListsBase());
        }

        [Fact]
        public void ListIdOrderAndEmptiness()
        {
            // Satellite IDs order by position; region IDs order ignoring case, so "b" sorts after
            // "A".
            Assert.True(new CTransponderListID(ETunerTypes.DVB_S, -300).CompareTo(new CTransponderListID(ETunerTypes.DVB_S, 130)) < 0);
            Assert.True(new CTransponderListID(ETunerTypes.DVB_C, "b").CompareTo(new CTransponderListID(ETunerTypes.DVB_C, "A")) > 0);
            Assert.True(CTransponderListID.Empty.IsEmpty());
            Assert.True(CTransponderListID.Empty.IsSame(CTransponderListID.Empty));
            Assert.Equal("", CTransponderListID.Empty.GetShortName());
            // Position 0 counts as empty, while the region ID "usa##" does not.
            Assert.True(new CTransponderListID(ETunerTypes.DVB_S, 0).IsEmpty());
            Assert.False(new CTransponderListID(ETunerTypes.ATSC, "usa##").IsEmpty());
            // For IPTV the value is the Url and CableID stays empty.
            Assert.Equal("http://x", new CTransponderListID(ETunerTypes.IPTV, "http://x").Url);
            Assert.Equal("", new CTransponderListID(ETunerTypes.IPTV, "http://x").CableID);
        }

        [Theory]
        [InlineData("North", "Oslo", null, "North - Oslo", "north##oslo")]
        [InlineData("North", "", "Telenor", "North", "north##")]
        [InlineData("North", "Oslo", "Telenor", "North - Oslo - Telenor", "north##oslo")]
        public void RegionCaptionsAndIds(string region, string city, string provider, string caption, string id)
        {
            ListInfo li = new ListInfo { m_Region = region, m_City = city, m_Provider = provider };
            // Captions join the parts with " - ". The provider is shown only when a city is
            // present, and IDs ignore the provider. ExtractRegionID returns the parts in
            // lowercase.
            Assert.Equal(caption, li.Caption);
            Assert.Equal(id, ListInfo.GetRegionStringID(region, city));
            string r, c;
            ListInfo.ExtractRegionID(id, out r, out c);
            Assert.Equal(new[] { region.ToLower(), city.ToLower() }, new[] { r, c });
        }

        [Theory]
        [InlineData(ETunerTypes.DVB_S, 11727000, 27500000, EModulationValues.mNBC_8PSK, null, "11727 - H - 27500 [S2]")]
        [InlineData(ETunerTypes.DVB_C, 346000, 6900000, EModulationValues.m64QAM, null, "346.000 - 6900 - QAM64")]
        [InlineData(ETunerTypes.DVB_T, 474000, 1700000, EModulationValues.NotDefined, "Ch21", "Ch21: 474.000 - 1.7 MHz")]
        [InlineData(ETunerTypes.ATSC, 57028, 5381000, EModulationValues.m64QAM, null, "57 MHz")]
        public void TransponderCaptions(ETunerTypes type, int freq, int sr, EModulationValues mod, string name, string caption)
        {
            TransponderInfo t = new TransponderInfo { m_Frequency = freq, m_SymbolRate = sr, m_ChName = name };
            t.m_DvbModulationPack.Modulation = mod;
            // Traces: DVB_S 11727000 gives "11727" with H (m_IsVertPol defaults to false) and
            // "[S2]" for 8PSK. DVB_C 346000 gives "346.000" with the symbol rate in ksps. DVB_T
            // shows the name first and 1700000 as "1.7 MHz". ATSC 57028 gives "57 MHz".
            Assert.Equal(caption, ListInfo.GetTransponderCaption(t, true, type));
        }

        [Fact]
        public void NewTreeTakesTheProvidersScanPointAndKind()
        {
            ProvidersManager._m = new ProvidersManager();
            ProvidersManager._m.AddProvider(new SatelliteTunerProvider { m_DeviceID = new DeviceID(3), m_Lnb = 1, m_Caption = "Astra", m_TransponderListID = new CTransponderListID(ETunerTypes.DVB_S, 192) });
            YouTubeProvider yt = new YouTubeProvider { m_DeviceID = new DeviceID(DeviceID.NetDeviceFlag | 5) };
            ProvidersManager._m.AddProvider(yt);

            ChList.ChannelTree sat = new ChList.ChannelTree();
            // No provider is passed to New, yet the tree reports a satellite scan point matching
            // the channel registered under device 3 at position 192.
            sat.New("Sat", null, "sat.tree");
            Channel ch = new Channel { m_TunerType = ETunerTypes.DVB_S, m_Lnb = 1, m_Position = 192 };
            ch.m_ID.m_DevID = new DeviceID(3);
            Assert.True(sat.IsScanPointPressent(new ShortProviderID(ch)));
            Assert.Equal(ChList.ChannelTree.ETypeOfTree.Satellite, sat.GetTypeOfTree());
            Assert.Equal("Astra", ProvidersManager.stGetProviderCaptionByShortProviderID(new ShortProviderID(ch)));
            ch.m_Position = 130;
            // When no provider matches the position, the caption falls back to the tuner type and
            // the device ID in hex.
            Assert.Equal("DVB_S 0x3", ProvidersManager.stGetProviderCaptionByShortProviderID(new ShortProviderID(ch)));

            ChList.ChannelTree tube = new ChList.ChannelTree();
            tube.New("Clips", yt, "yt.tree");
            // A provider whose device ID carries NetDeviceFlag makes the tree report the YouTube
            // kind.
            Assert.Equal(ChList.ChannelTree.ETypeOfTree.YouTube, tube.GetTypeOfTree());
        }
    }
}
