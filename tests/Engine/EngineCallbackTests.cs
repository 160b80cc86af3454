/*
 * Tests that feed text and numbers into DirectEngineApiBackApiOwner as the engine would, then
 * check what reaches the StaticProgEngineEvents hooks, the CI hooks and EngineBackApi subscribers,
 * or what is stored in m_Engine.UiCommandResults as a reply. The constructor makes an
 * EnginePlatformApiCPCImp over one DirectEngineAPI the global default, resets CurrentGraph.m_ID
 * and starts StaticEngine; xUnit builds a new instance per test, so this runs before every test.
 * Hooks are static, so each test installs its own and removes them in finally to keep them out of
 * later tests. Payloads separate items with "||||", lines with "\n" and numbers with commas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using CPC.Engines.CPCProgEngine;
using EngineWrapper.ProgEngine;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// The engine's call-backs as the stand-in engine (or a test acting for the stream) makes them
    /// through DirectEngineApiBackApiOwner.
    /// </summary>
    public class EngineCallbackTests
    {
        /// <summary>
        /// Tests call the owner's On... methods directly to act as the engine's call-backs.
        /// </summary>
        DirectEngineApiBackApiOwner m_Owner = new DirectEngineApiBackApiOwner();
        DirectEngineAPI m_Engine;

        public EngineCallbackTests()
        {
            m_Engine = new DirectEngineAPI(m_Owner, "", false);
            // Making this the global default means later engine calls in a test, including
            // SetChannel's, go through m_Engine.
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi = new EnginePlatformApiCPCImp(m_Engine);
            EngineWrapper.ProgEngine.CurrentGraph.m_ID = new GraphID();
            StaticEngine.Start();
        }

        /// <summary>
        /// dev is stored raw in m_DevID.All, e.g. Ch(1, 100, 5, "One") is device 1, transponder
        /// 100, SID 5.
        /// </summary>
        internal static Channel Ch(uint dev, ulong tr, ushort sid, string name)
        {
            Channel ch = new Channel();
            ch.m_ID.m_DevID.All = dev;
            ch.m_ID.m_TransponderID = tr;
            ch.m_ID.m_SID = sid;
            ch.m_Caption = name;
            return ch;
        }

        /// <summary>
        /// Makes a new MeldaTraEngineCPC on the shared default platform API for each call; tests
        /// pass the returned GraphID back to switch channels on that same graph.
        /// </summary>
        GraphID SetChannel(GraphID graph, Channel ch)
        {
            bool ok;
            string error = "";
            MeldaTraEngineCPC en = new MeldaTraEngineCPC(new GraphID(), out ok, ref error, false, EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi);
            return en.Engine_SetChannel(graph, ch, null, DateTime.MinValue, ESetChildChannelMode.Normal, EChannelPlaybackModeTag.None);
        }

        [Fact]
        public void ChannelListRequest_AnsweredForCurrentListAndPlayingTransponder()
        {
            Channel playing = Ch(1, 100, 5, "One");
            List<Channel> list = new List<Channel>() { playing, Ch(1, 100, 6, "Two") };
            var asked = new List<Tuple<BaseTypes.ChannelsTreeFormat.ESubListType, Channel>>();
            StaticProgEngineEvents.OnGetChannelList = (slt, tr, folders) => { asked.Add(Tuple.Create(slt, tr)); return list; };
            try
            {
                // Command 3 asks for a channel list; the number picks the kind, 0 for the current
                // list and 1 for the playing transponder, as the asserts below show.
                m_Owner.OnOnUiCommand(3, 1, null);
                Assert.Empty(asked);                                  // nothing plays: no request, no reply
                Assert.False(m_Engine.UiCommandResults.ContainsKey(3));

                SetChannel(new GraphID(), playing);
                m_Owner.OnOnUiCommand(3, 0, null);
                // The reply is JniTextConvertor channel texts joined by "||||", so it is split and
                // decoded to compare captions and SIDs.
                List<Channel> sent = JniTextConvertor.MySplit(m_Engine.UiCommandResults[3], "||||").Select(JniTextConvertor.JniToChannel).ToList();
                Assert.Equal(new[] { "One", "Two" }, sent.Select(c => c.m_Caption));
                Assert.Equal(6, sent[1].m_ID.m_SID);

                // asked[1] is checked because the earlier request with 0 was recorded as asked[0];
                // with 1 the hook gets Transponder and the playing channel on transponder 100.
                m_Owner.OnOnUiCommand(3, 1, null);
                Assert.Equal(BaseTypes.ChannelsTreeFormat.ESubListType.Transponder, asked[1].Item1);
                Assert.Equal(100UL, asked[1].Item2.m_ID.m_TransponderID);

                m_Engine.UiCommandResults.Clear();
                // The hook lambda reads the captured variable on every call, so replacing list
                // changes what it returns.
                list = new List<Channel>();
                m_Owner.OnOnUiCommand(3, 0, null);
                Assert.False(m_Engine.UiCommandResults.ContainsKey(3)); // empty list: no reply
            }
            finally
            {
                StaticProgEngineEvents.OnGetChannelList = null;
            }
        }

        /// <summary>
        /// Command 1 asks for the guide: an empty string leaves no entry in UiCommandResults, any
        /// other text is stored unchanged.
        /// </summary>
        [Theory]
        [InlineData("", false)]
        [InlineData("<tv/>", true)]
        public void GuideRequest_AnsweredOnlyWhenAGuideIsGiven(string guide, bool answered)
        {
            StaticProgEngineEvents.OnRequestXmltvGuide = () => guide;
            try
            {
                m_Owner.OnOnUiCommand(1, 0, null);
                Assert.Equal(answered, m_Engine.UiCommandResults.ContainsKey(1));
                if (answered)
                    Assert.Equal(guide, m_Engine.UiCommandResults[1]);
            }
            finally
            {
                StaticProgEngineEvents.OnRequestXmltvGuide = null;
            }
        }

        [Fact]
        public void ScannedChannels_DropSidZeroAndUnreadableEntries()
        {
            List<Channel> got = null;
            StaticProgEngineEvents.OnPatReceiveScannedChannels = l => got = l;
            try
            {
                // Three entries: a channel with SID 5, one with SID 0 and text that is no channel;
                // only "Five" may reach the hook through command 20.
                string text = JniTextConvertor.JniFromChannel(Ch(1, 2, 5, "Five")) + "||||" + JniTextConvertor.JniFromChannel(Ch(1, 2, 0, "Zero")) + "||||name=no id";
                m_Owner.OnOnUiCommand(20, 0, text);
                Assert.Equal("Five", Assert.Single(got).m_Caption);
            }
            finally
            {
                StaticProgEngineEvents.OnPatReceiveScannedChannels = null;
            }
        }

        [Fact]
        public void PmtUpdateAndPatSidList_AreDecoded()
        {
            GraphID graph = new GraphID();
            Channel pmtCh = null;
            bool last = false;
            ChannelID oldID = new ChannelID();
            DeviceID dev = new DeviceID();
            Dictionary<int, int> sids = null;
            StaticProgEngineEvents.OnPlayTimePmtParserChannelUpdate = (g, ch, l, id) => { graph = g; pmtCh = ch; last = l; oldID = id; };
            StaticProgEngineEvents.OnPatParserSidListReceive = (d, ch, list) => { dev = d; sids = list; };
            try
            {
                string ch = JniTextConvertor.JniFromChannel(Ch(1, 2, 3, "Pmt"));
                // Command 21 takes the graph ID as the number (4) and text channel||||last
                // flag||||old ID as dev,transponder,SID, so "1" gives true and "1,2,9" SID 9.
                m_Owner.OnOnUiCommand(21, 4, ch + "||||1||||1,2,9");
                Assert.Equal(4, graph.m_ID);
                Assert.Equal("Pmt", pmtCh.m_Caption);
                Assert.True(last);
                Assert.Equal(9, oldID.m_SID);

                // Command 22 takes the device as the number (7) and after the channel a comma list
                // read as SID,value pairs; from 5,1,5,2,8,3 the expected result is {5:2, 8:3}, so
                // the repeated SID 5 keeps its later value.
                m_Owner.OnOnUiCommand(22, 7, ch + "||||5,1,5,2,8,3");
                Assert.Equal(7u, dev.All);
                Assert.Equal(new Dictionary<int, int>() { { 5, 2 }, { 8, 3 } }, sids);
            }
            finally
            {
                StaticProgEngineEvents.OnPlayTimePmtParserChannelUpdate = null;
                StaticProgEngineEvents.OnPatParserSidListReceive = null;
            }
        }

        [Fact]
        public void CiMenuStatusAndInput_AreDecoded()
        {
            CI.Menu menu = null;
            Tuple<int, CI.ECamSlotStatus, string> status = null;
            Tuple<int, bool, int> input = null;
            CI.OnUpdateMenu = m => menu = m;
            CI.OnStatusText = (slot, s, text) => status = Tuple.Create(slot, s, text);
            CI.OnRequestInput = (slot, blind, len) => input = Tuple.Create(slot, blind, len);
            try
            {
                // Lines are flag, header, subheader, bottom line, then one item per line; flag "1"
                // gives a menu and the empty third line an empty subheader.
                m_Owner.OnOnUiCommand(132, 0, "1\nHeader\n\nBottom\nFirst\nSecond");
                Assert.True(menu.m_bIsMenu);
                Assert.Equal("Header", menu.m_Header);
                Assert.Equal("", menu.m_SubHeader);
                Assert.Equal("Bottom", menu.m_ButtomLine);
                Assert.Equal(new[] { "First", "Second" }, menu.m_Items);

                // Flag "yes" gives m_bIsMenu false, and with only four lines there are no items.
                m_Owner.OnOnUiCommand(132, 0, "yes\nH\nS\nB");
                Assert.False(menu.m_bIsMenu);
                Assert.Empty(menu.m_Items);

                // The number 2002 is expected to give slot 2 with status Ready, and the text
                // passes through as is.
                m_Owner.OnOnUiCommand(133, 2002, "CAM ready");
                Assert.Equal(Tuple.Create(2, CI.ECamSlotStatus.Ready, "CAM ready"), status);

                // From 11004 (slot 1, blind, length 4) and 20999 (slot 2, not blind, length 999),
                // the ten-thousands digit is the slot, the thousands digit the blind flag and the
                // last three digits the length.
                m_Owner.OnOnUiCommand(134, 11004, null);
                Assert.Equal(Tuple.Create(1, true, 4), input);
                m_Owner.OnOnUiCommand(134, 20999, null);
                Assert.Equal(Tuple.Create(2, false, 999), input);
            }
            finally
            {
                CI.OnUpdateMenu = null;
                CI.OnStatusText = null;
                CI.OnRequestInput = null;
            }
        }

        [Fact]
        public void Notifications_ReachTheirHooks()
        {
            var got = new List<object>();
            // Sent before any hook is set: it must not throw, and it must not show up in got
            // later.
            m_Owner.OnRemoteControlKey("no hook yet");
            StaticProgEngineEvents.OnRemoteControl = k => got.Add(k);
            StaticProgEngineEvents.OnTimeshiftOverfill = g => got.Add(g.m_ID);
            StaticProgEngineEvents.OnRequestPositionerDelay = d => got.Add(d);
            StaticProgEngineEvents.OnAskAccessAuthentication = (d, realm) => got.Add(d.All + realm);
            StaticProgEngineEvents.OnChannelChange = id => { got.Add(id.m_SID); return true; };
            EngineScannerApi.AfterScanTransponderHandler scanned = locked => got.Add(locked);
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._ScannerAPI.AfterScanTransponder += scanned;
            try
            {
                m_Owner.OnRemoteControlKey("OK");
                m_Owner.OnOnUiCommand(4, 3, null);
                m_Owner.OnOnUiCommand(5, 90, null);
                m_Owner.OnOnUiCommand(130, 12, "realm");
                m_Owner.OnOnUiCommand(131, 0, "1,2,33");
                m_Owner.OnAfterScanTransponder(false);
                // Each call appends one value in order, e.g. command 5 with 90 becomes 90 seconds,
                // command 130 joins device 12 with "realm", and command 131 passes SID 33 from
                // "1,2,33".
                Assert.Equal(new object[] { "OK", 3, TimeSpan.FromSeconds(90), "12realm", (ushort)33, false }, got);
            }
            finally
            {
                StaticProgEngineEvents.OnRemoteControl = null;
                StaticProgEngineEvents.OnTimeshiftOverfill = null;
                StaticProgEngineEvents.OnRequestPositionerDelay = null;
                StaticProgEngineEvents.OnAskAccessAuthentication = null;
                StaticProgEngineEvents.OnChannelChange = null;
                EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._ScannerAPI.AfterScanTransponder -= scanned;
            }
        }

        /// <summary>
        /// With fewer than three parts every part comes out zero; a part that fails to parse is
        /// zero while the others keep their values, e.g. "x,8,9" gives 0, 8, 9.
        /// </summary>
        [Theory]
        [InlineData("7,8,9", 7u, 8UL, 9)]
        [InlineData("7,8", 0u, 0UL, 0)]
        [InlineData("x,8,9", 0u, 8UL, 9)]
        public void AsyncSetChannel_MalformedIdTextGivesEmptyParts(string text, uint dev, ulong tr, int sid)
        {
            // m_SID starts at 999, so if the hook never ran the SID check fails in every case.
            ChannelID got = new ChannelID() { m_SID = 999 };
            StaticProgEngineEvents.OnChannelChange = id => { got = id; return true; };
            try
            {
                m_Owner.OnOnUiCommand(131, 0, text);
                Assert.Equal(dev, got.m_DevID.All);
                Assert.Equal(tr, got.m_TransponderID);
                Assert.Equal(sid, got.m_SID);
            }
            finally
            {
                StaticProgEngineEvents.OnChannelChange = null;
            }
        }

        [Fact]
        public void SettingAChannel_SendsGraphEventsAndTunerState()
        {
            var got = new List<string>();
            EngineBackApi api = EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi;
            EngineBackApi.AfterChangeGraphHandler changed = (b, g) => got.Add("graph " + g.m_ID);
            EngineBackApi.GraphHandler init = g => got.Add("init " + g.m_ID);
            EngineBackApi.GraphHandler stop = g => got.Add("stop " + g.m_ID);
            StaticProgEngineEvents.OnTunerStatusHandler tuner = (g, s, b, p) => got.Add("tuner " + g.m_ID + " " + s);
            api.AfterChangeGraph += changed;
            api.AfterInitPlayback += init;
            api.BeforeStopOldChannelOnGraph += stop;
            StaticProgEngineEvents.TunerStatusChanged_AddEvent(tuner);
            try
            {
                // The second call reuses g, so switching to B on the same graph adds stop then
                // init; the tuner reports Connected after each start and once more for
                // GetTunerState.
                GraphID g = SetChannel(new GraphID(), Ch(1, 2, 3, "A"));
                SetChannel(g, Ch(1, 2, 4, "B"));
                StaticDevice.GetTunerState(DeviceID.Empty());
                string n = g.m_ID.ToString();
                Assert.Equal(new[] { "graph " + n, "init " + n, "tuner " + n + " Connected", "stop " + n, "init " + n, "tuner " + n + " Connected", "tuner " + n + " Connected" }, got);
                Assert.Equal("B", CurrentGraph.GetCurrentChannel().m_Caption);
            }
            finally
            {
                api.AfterChangeGraph -= changed;
                api.AfterInitPlayback -= init;
                api.BeforeStopOldChannelOnGraph -= stop;
                StaticProgEngineEvents.TunerStatusChanged_RemoveEvent(tuner);
            }
        }

        [Fact]
        public void DynamicUrlAndDownloadRequests_ReachSubscribersUntilRemoved()
        {
            var got = new List<string>();
            EngineBackApi api = EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi;
            EngineBackApi.UpdateDynamicUrlHandler url = (g, ch) => got.Add(g.m_ID + " " + ch.m_Caption);
            EngineBackApi.RequestDownloadClipInPlaceOfRecordHandler clip = (g, close) => got.Add(g.m_ID + " " + close);
            api.UpdateDynamicUrl_AddEvent(url);
            api.RequestDownloadClipInPlaceOfRecord_AddEvent(clip);
            // Of the two dynamic-URL calls only the decodable channel text reaches the handler;
            // the download request gives graph 5, and 1 arrives as close True.
            m_Owner.OnUpdateDynamicUrl(new GraphID(2), JniTextConvertor.JniFromChannel(Ch(1, 2, 3, "Live")));
            m_Owner.OnUpdateDynamicUrl(new GraphID(2), "not a channel");
            m_Owner.OnGraphEvent(DirectEngineApiBackApiOwner.GR_RequestDownloadClipInPlaceOfRecord, 5, 1);
            // After removal neither handler may fire, so the last two calls add nothing and got
            // keeps two entries.
            api.UpdateDynamicUrl_RemoveEvent(url);
            api.RequestDownloadClipInPlaceOfRecord_RemoveEvent(clip);
            m_Owner.OnUpdateDynamicUrl(new GraphID(2), JniTextConvertor.JniFromChannel(Ch(1, 2, 3, "Live")));
            m_Owner.OnGraphEvent(DirectEngineApiBackApiOwner.GR_RequestDownloadClipInPlaceOfRecord, 5, 0);
            Assert.Equal(new[] { "2 Live", "5 True" }, got);
        }

        [Fact]
        public void Recording_ReportsItsStateWithTheFinishAction()
        {
            var got = new List<Tuple<RecordProcessID, ERecordUpdateType, string, ESchedulerCommand>>();
            // got is locked because the second recording reports on its own, polled by SpinUntil
            // below, while the test thread reads the list.
            StaticProgEngineEvents.OnUpdateRecordStateHandler h = (id, st, f, c) => { lock (got) got.Add(Tuple.Create(id, st, f, c)); };
            StaticProgEngineEvents.UpdateRecordState_AddEvent(h);
            string file1 = Path.GetTempFileName(), file2 = Path.GetTempFileName();
            try
            {
                GraphID g = SetChannel(new GraphID(), Ch(1, 2, 3, "Rec"));
                RecordProcessID manual, timed;
                // The first recording (true, -1, None) is stopped by hand with ThStop and must
                // report Finished with file2 and no finish action.
                Assert.True(RecordProcessID.TryParse(g, m_Engine.EnAPI_Record_ThStart(g, file2, true, -1, (int)ESchedulerCommand.None), out manual));
                Assert.NotNull(new Graph(g).IsAnyRecordingInGraph());
                Assert.True(RecordProcessID.IsAnyRecording());
                m_Engine.EnAPI_Record_ThStop(g, manual.m_RecordID);
                Assert.Equal(Tuple.Create(manual, ERecordUpdateType.Finished, file2, ESchedulerCommand.None), got.Single());
                Assert.False(RecordProcessID.IsAnyRecording());

                // This recording (false, 1, StandBy) is never stopped by the test: it must write
                // channel text into file1 and end within 5 seconds, reporting
                // RecordStopedFromEngine with StandBy carried through.
                Assert.True(RecordProcessID.TryParse(g, m_Engine.EnAPI_Record_ThStart(g, file1, false, 1, (int)ESchedulerCommand.StandBy), out timed));
                Assert.Contains("Rec", File.ReadAllText(file1));
                Assert.True(SpinWait.SpinUntil(() => { lock (got) return got.Count == 2; }, 5000));
                Assert.Equal(Tuple.Create(timed, ERecordUpdateType.RecordStopedFromEngine, file1, ESchedulerCommand.StandBy), got[1]);
                // The reported RecordProcessID must lead back to the graph it was started on.
                Assert.Equal(g, got[1].Item1.GetGraphID());
                Assert.Null(new Graph(g).IsAnyRecordingInGraph());
                Assert.False(RecordProcessID.IsAnyRecording());
            }
            finally
            {
                StaticProgEngineEvents.UpdateRecordState_RemoveEvent(h);
                File.Delete(file1);
                File.Delete(file2);
            }
        }

        [Fact]
        public void GuideEventFromTheStream_LandsInTheMainEpgStorage()
        {
            // The global channel list and main EPG storage are both replaced below, so they are
            // saved here and restored in finally.
            ChList.ChannelList oldList = ChList.ChannelList._m;
            EPG.Data.EpgDataStorage oldStorage = EPG.EpgInstance.MainStorage;
            string dir = Path.Combine(Path.GetTempPath(), "enginetest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Channel ch = Ch(0x10001, 11727000, 101, "News");
                ch.m_TunerType = ETunerTypes.DVB_S;
                // Loading the new list is relied on to make it ChannelList._m, which the import
                // below uses.
                new ChList.ChannelList(NoPCL.API.Owner.Folder_FromPath(dir)).Load(null);
                ChList.ImportChannelsParams p = new ChList.ImportChannelsParams();
                p.Channels.Add(ch);
                ChList.ChannelList._m.ImportChannels(p);
                EPG.EpgInstance.MainStorage = new EPG.Data.EpgDataStorage();
                StaticProgEngineEvents.OnAddNewEvent = EPG.EpgInstance.MainStorage.AddNewEventFromEngine;   // as the service's start does

                long start = JniTextConvertor.UtcToJniTime(new DateTime(2026, 8, 1, 20, 0, 0, DateTimeKind.Utc));
                // SID, transponder and device match ch; content is 0x23, the duration 3600
                // seconds, and texts are language\ncaption\ndescription joined by "||||", with the
                // description keeping its inner newline.
                m_Owner.OnAddEpgEvent(101, 11727000, 0x10001, 0x50, 1, 0x23, start, 3600, "ger\nNachrichten\nDer Tag||||eng\nNews\nThe day\nin short");
                // SID 102 is not in the channel list, so this event must be dropped and storage
                // keeps one channel.
                m_Owner.OnAddEpgEvent(102, 11727000, 0x10001, 0x50, 1, 0, start, 60, "eng\nNot in the list\n");

                Assert.Equal(1, EPG.EpgInstance.MainStorage.GetTotalChannelsCount());
                EpgEvent ev = Assert.Single(EPG.EpgInstance.MainStorage.FindGlobal(ch.m_ID).Events);
                // The end is the start plus 3600 seconds, one hour later.
                Assert.Equal(new DateTime(2026, 8, 1, 21, 0, 0), ev.UtcEndTime);
                Assert.Equal(0x23, ev.Content);
                // Texts are looked up by two-letter code, so "eng" and "ger" in the payload are
                // found as "en" and "de".
                EpgEventText en = ev.GetDefaultEpgText(LanguageID.From2Chars("en"));
                Assert.Equal("News", en.Caption);
                Assert.Equal("The day\nin short", en.Description);
                Assert.Equal("Nachrichten", ev.GetDefaultEpgText(LanguageID.From2Chars("de")).Caption);
            }
            finally
            {
                StaticProgEngineEvents.OnAddNewEvent = null;
                ChList.ChannelList._m = oldList;
                EPG.EpgInstance.MainStorage = oldStorage;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TextSubtitles_AreSplitIntoLinesAndNullClears()
        {
            var got = new List<Tuple<int, string, List<string>>>();
            StaticProgEngineEvents.OnTextSubtitlesHandler h = (g, chars, line3, lines) => got.Add(Tuple.Create(chars, line3, lines));
            StaticProgEngineEvents.TextSubtitles_AddEvent(h);
            try
            {
                // The text is split on \r\n; null clears, reaching the handler as 0 characters
                // with null line3 and null lines.
                m_Owner.OnTextSubtitles(new GraphID(1), 40, "first\r\nsecond");
                m_Owner.OnTextSubtitles(new GraphID(1), 40, null);
                Assert.Equal(40, got[0].Item1);
                Assert.Equal(new[] { "first", "second" }, got[0].Item3);
                Assert.Equal(Tuple.Create(0, (string)null, (List<string>)null), got[1]);
            }
            finally
            {
                StaticProgEngineEvents.TextSubtitles_RemoveEvent(h);
            }
        }

        [Fact]
        public void MediaProperties_AreParsedAndNullGivesEmptyProperties()
        {
            var got = new List<MediaProperties>();
            StaticProgEngineEvents.OnMediaPropertiesHandler h = (g, mp) => got.Add(mp);
            StaticProgEngineEvents.MediaPropertiesChanged_AddEvent(h);
            try
            {
                // Lines are key=value: the bad bitrate=x gives 0, and stream=bad is skipped,
                // leaving only the pid,type,language stream 101,1,eng.
                m_Owner.OnMediaProperties(new GraphID(1), "video=2\nw=1920\nh=1080\nratio=16:9\naudio=AC3\nch=6\nbitrate=x\nstream=101,1,eng\nstream=bad");
                m_Owner.OnMediaProperties(new GraphID(1), null);
                MediaProperties mp = got[0];
                Assert.Equal(EVideoFormatType.H264, mp.m_VideoType);
                Assert.Equal(new[] { 1920, 1080, 16, 9, 6, 0 }, new[] { mp.m_Width, mp.m_Height, mp.m_RatioX, mp.m_RatioY, mp.m_AudioChannels, mp.m_BitrateKbps });
                Assert.Equal("AC3", mp.m_AudioCodec);
                ChannelLngStream s = Assert.Single(mp.m_Streams);
                Assert.Equal(101, s.m_Pid);
                Assert.Equal(EStreamTypes.Audio, s.m_StreamType);
                Assert.Equal("eng", s.m_Language);
                // Null still yields a MediaProperties object, with an empty stream list.
                Assert.NotNull(got[1]);
                Assert.Empty(got[1].m_Streams);
            }
            finally
            {
                StaticProgEngineEvents.MediaPropertiesChanged_RemoveEvent(h);
            }
        }
    }
}
