/*
 * Receives callbacks from the native engine and routes each one to the platform back API, the
 * scanner API, static event hooks in StaticProgEngineEvents or CI, or a ProgDvbGraph's UI player.
 * Graph events and UI commands arrive as integer codes and are dispatched by switch; codes without
 * a case do nothing. Text payloads are parsed with JniTextConvertor or JniToChannelID before
 * events are raised. The EPG and channel-list requests answer the engine through
 * OsWrapper.EnAPI_UiCommandResult, keyed by the same command code. UiCall blocks the caller until
 * the UI thread has run the engine call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BaseEngine;
using BaseTypes;
using BaseEngineCP;
using CPC.Engines;
using CPC.Customization;

namespace EngineWrapper.ProgEngine
{
    public class DirectEngineApiBackApiOwner : IDirectEngineApiBackApiOwner
    {
        /// <summary>
        /// Codes compared against eventID in OnGraphEvent; any other value falls through the switch
        /// and is silently ignored.
        /// </summary>
        public const int GE_InitRender = 1;
        public const int GE_AfterChangeGraph = 2;
        public const int GR_RequestDownloadClipInPlaceOfRecord = 3;
        public const int GE_SendSubChannels = 4;
        public const int GE_UpdateSecondScreenState = 5;
        public const int GE_BeforeStopOldChannelOnGraph = 6;
        /// <summary>
        /// Codes compared against cmd in OnOnUiCommand. CMD_RequestEpg and CMD_RequestChannelList
        /// are also sent back as the key of the result string, so the engine can match the answer
        /// to its request.
        /// </summary>
        private const byte CMD_RequestEpg = 1;
        private const byte CMD_RequestActions = 2;
        private const byte CMD_RequestChannelList = 3;
        private const byte CMD_TimeShift_Overfill = 4;
        private const byte CMD_PositionerDelay = 5;
        private const byte CMD_AceStream_Start = 6;
        private const byte CMD_DVBDeviceBusy = 7;
        private const byte CMD_NewChannelsAfterScan = 20;
        private const byte CMD_PmtParser_UpdateChannel = 21;
        private const byte CMD_PatParser_SidList = 22;
        private const byte CMD_AsyncAction_NotUsed = 129;
        private const byte CMD_AsyncAskAccessAuthentication = 130;
        private const byte CMD_AsyncSetChannel = 131;
        private const byte CMD_AyncCI_Menu = 132;
        private const byte CMD_AyncCI_Status = 133;
        private const byte CMD_AyncCI_RequestInput = 134;

        public void OnVideoSize(int graphid, int w, int h, int ratioX, int ratioY)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoVideoSize(graphid, w, h, ratioX, ratioY);
        }
        /// <summary>
        /// param is read by only two events: GR_RequestDownloadClipInPlaceOfRecord turns it into a
        /// bool, and GE_UpdateSecondScreenState passes it through unchanged. All other events use
        /// only the graph id.
        /// </summary>
        public void OnGraphEvent(int eventID, int graphID, UInt64 param)
        {
            switch (eventID)
            {
                case (GE_InitRender):
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoAfterInitPlayback(new GraphID(graphID));
                    break;
                case (GE_AfterChangeGraph):
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoAfterChangeGraph(true, new GraphID(graphID));
                    break;
                case (GR_RequestDownloadClipInPlaceOfRecord):
                    // Any nonzero param means true, e.g. param 1 or 256 gives true and 0 gives
                    // false.
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoRequestDownloadClipInPlaceOfRecord(new GraphID(graphID), (param != 0));
                    break;
                case (GE_SendSubChannels):
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoOnSendSubChannels(new GraphID(graphID));
                    break;
                case (GE_UpdateSecondScreenState):
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoUpdateSecondScreenState(new GraphID(graphID), param);
                    break;
                case (GE_BeforeStopOldChannelOnGraph):
                    EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoBeforeStopOldChannelOnGraph(new GraphID(graphID));
                    break;
            }
        }
        public void OnChangeTunerState(GraphID graphID, int state, int bufferLevel, int peers)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoChangeTunerState(graphID, state, bufferLevel, peers);
        }
        public void OnNotSupportedChannel(string url, string type, int operation, bool permanent)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoNotSupportedChannel(url, type, operation, permanent);
        }
        public void OnMediaProperties(GraphID graphID, string text)
        {
            // A null text is replaced by an empty string, so the converter always receives a
            // string.
            MediaProperties prop = JniTextConvertor.JniToMediaProperties(text == null ? "" : text);
            StaticProgEngineEvents.DoMediaProperties(graphID, prop);
        }
        public void OnSendStatusText(Int64 time, string text)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoRadioStatusText(time, text);
        }
        public void OnAddEpgEvent(int sid, UInt64 TransponderID, uint devID, int tid, int nid, int content, Int64 utcTime, int duataion, string text)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.OnAddEpgEvent(sid, TransponderID, devID, tid, nid, content, utcTime, duataion, text);
        }
        public void OnAfterScanTransponder(bool signal_locked)
        {
            // Goes to the scanner API, not to the back API used by the other forwarders.
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._ScannerAPI.DoAfterScanTransponder(signal_locked);
        }
        public void OnUpdateRecordState(RecordProcessID id, string fnameOrNull, ERecordUpdateType state, ESchedulerCommand finalAction)
        {
            // The file name and state are passed in a different order than they arrive: state
            // comes before fnameOrNull.
            StaticProgEngineEvents.DoUpdateRecordState(id, state, fnameOrNull, finalAction);
        }
        public void OnTextSubtitles(GraphID graphID, int charsPerLine, string line3)
        {
            // A null line3 is forwarded with zero chars per line and no lines. Otherwise the raw
            // text and its split lines are both passed.
            if (line3 == null)
                StaticProgEngineEvents.DoTextSubtitles(graphID, 0, null, null);
            else
                StaticProgEngineEvents.DoTextSubtitles(graphID, charsPerLine, line3, JniTextConvertor.MySplit(line3));
        }
        public void OnBitmapSubtitles(GraphID graphID, BitmapSubtitlesParams bmp)
        {
            StaticProgEngineEvents.DoBitmapSubtitles(graphID, bmp);
        }
        public void OnUpdateDynamicUrl(GraphID graphID, string line)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoUpdateDynamicUrl(graphID, line);
        }
        public void OnPlaybackFinished(GraphID gr, int framesOrMinus, int durationMS, int scale100ms)
        {
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.OnPlaybackFinished(gr, framesOrMinus, durationMS, scale100ms);
        }
        /// <summary>
        /// Parses "devID,transponderID,sid", e.g. "5,12345,100" gives device 5, transponder 12345
        /// and SID 100. Any other number of parts returns an empty ChannelID. A part that fails
        /// TryParse leaves that field at 0.
        /// </summary>
        private ChannelID JniToChannelID(string strParam)
        {
            ChannelID id = new ChannelID();
            string[] arr = strParam.Split(',');
            if (arr.Length == 3)
            {
                uint.TryParse(arr[0], out id.m_DevID.All);
                ulong.TryParse(arr[1], out id.m_TransponderID);
                ushort.TryParse(arr[2], out id.m_SID);
            }
            return id;
        }
        /// <summary>
        /// Always returns 0, whatever the command. Results that go back to the engine are sent
        /// separately through EnAPI_UiCommandResult.
        /// </summary>
        public int OnOnUiCommand(int cmd, uint param, string strParam)
        {
            switch (cmd)
            {
                case CMD_AceStream_Start:
                    StaticProgEngineEvents.OnStartAceStream?.Invoke();
                    break;

                case CMD_DVBDeviceBusy:
                    StaticProgEngineEvents.OnDVBDeviceBusy?.Invoke();
                    break;

                // The engine gets an XMLTV result only when a handler is attached and returns a
                // non-empty string. Otherwise nothing is sent back.
                case CMD_RequestEpg:
                    if (StaticProgEngineEvents.OnRequestXmltvGuide != null)
                    {
                        string xmltvBuff = StaticProgEngineEvents.OnRequestXmltvGuide();
                        if (!string.IsNullOrEmpty(xmltvBuff))
                        {
                            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_UiCommandResult(CMD_RequestEpg, xmltvBuff);
                        }
                    }
                    break;

                case CMD_RequestChannelList:
                    // param selects the list: 0 is the current channel list and 1 is the current
                    // channel's transponder. See GetUnmanagedChannelList.
                    GetUnmanagedChannelList((int)param);
                    break;
                case CMD_AsyncAskAccessAuthentication:
                    if (StaticProgEngineEvents.OnAskAccessAuthentication != null)
                    {
                        StaticProgEngineEvents.OnAskAccessAuthentication(new DeviceID(param), strParam);
                    }
                    break;

                case CMD_TimeShift_Overfill:
                    if (StaticProgEngineEvents.OnTimeshiftOverfill != null)
                        StaticProgEngineEvents.OnTimeshiftOverfill(new GraphID((int)param));
                    break;
                case CMD_PositionerDelay:
                    // param is whole seconds, e.g. 30 becomes a TimeSpan of 30 seconds.
                    if (StaticProgEngineEvents.OnRequestPositionerDelay != null)
                        StaticProgEngineEvents.OnRequestPositionerDelay(TimeSpan.FromSeconds((int)param));
                    break;
                case CMD_AsyncSetChannel:
                    if (StaticProgEngineEvents.OnChannelChange != null)
                        StaticProgEngineEvents.OnChannelChange(JniToChannelID(strParam));
                    break;
                // strParam holds lines in a fixed order: a menu flag ("1" means true), header,
                // subheader and bottom line. Every later line becomes a menu item, e.g. six lines
                // give two items. At least four lines are required, or the indexing throws.
                case (CMD_AyncCI_Menu):
                    {
                        CI.Menu menu = new CI.Menu();

                        List<string> lines = JniTextConvertor.MySplit(strParam);
                        menu.m_bIsMenu = lines[0] == "1";
                        menu.m_Header = lines[1];
                        menu.m_SubHeader = lines[2];
                        menu.m_ButtomLine = lines[3];
                        for (int ii = 4; ii < lines.Count; ii++)
                            menu.m_Items.Add(lines[ii]);
                        if (CI.OnUpdateMenu != null)
                            CI.OnUpdateMenu(menu);
                    }
                    break;
                case (CMD_AyncCI_Status):
                    if (CI.OnStatusText != null)
                        CI.OnStatusText((int)(param / 1000), (CI.ECamSlotStatus)(param % 1000), strParam);
                    break;
                case (CMD_AyncCI_RequestInput):
                    // param packs three values: param / 10000, whether the thousands digit is
                    // nonzero, and the last three digits. For example, 21005 gives 2, true and 5.
                    if (CI.OnRequestInput != null)
                        CI.OnRequestInput((int)(param / 10000), (param % 10000) >= 1000, (int)(param % 1000));
                    break;
                case (CMD_NewChannelsAfterScan):
                    if (StaticProgEngineEvents.OnPatReceiveScannedChannels != null)
                    {
                        // Entries that fail to convert or have SID 0 are dropped. The handler is
                        // still called when the resulting list is empty.
                        List<string> strChannels = JniTextConvertor.MySplit(strParam, JniTextConvertor.ListSeparator);
                        List<Channel> channels = new List<Channel>();
                        foreach (string oneCh in strChannels)
                        {
                            Channel ch = JniTextConvertor.JniToChannel(oneCh);
                            if (ch != null && ch.m_ID.m_SID != 0)
                                channels.Add(ch);
                        }
                        StaticProgEngineEvents.OnPatReceiveScannedChannels(channels);
                    }
                    break;

                case (CMD_PmtParser_UpdateChannel):
                    if (StaticProgEngineEvents.OnPlayTimePmtParserChannelUpdate != null)
                    {
                        // Expects three list parts: the channel, a last flag ("1" means true) and
                        // a channel ID string in JniToChannelID's format.
                        List<string> lst = JniTextConvertor.MySplit(strParam, JniTextConvertor.ListSeparator);
                        Channel ch = JniTextConvertor.JniToChannel(lst[0]);
                        bool bLast = (lst[1] == "1");
                        ChannelID id = JniToChannelID(lst[2]);
                        StaticProgEngineEvents.OnPlayTimePmtParserChannelUpdate(new GraphID((int)param), ch, bLast, id);
                    }
                    break;

                case (CMD_PatParser_SidList):
                    if (StaticProgEngineEvents.OnPatParserSidListReceive != null)
                    {
                        List<string> lst = JniTextConvertor.MySplit(strParam, JniTextConvertor.ListSeparator);
                        Channel chPat = JniTextConvertor.JniToChannel(lst[0]);
                        Dictionary<int, int> sid2serviceType = new Dictionary<int, int>();
                        // The second part alternates SID and service type, e.g. "100,1,101,2"
                        // gives {100:1, 101:2}. A repeated SID keeps its later value, and an odd
                        // number of entries makes pairs[ii + 1] go out of range.
                        string[] pairs = lst[1].Split(',');
                        for (int ii = 0; ii < pairs.Length; ii += 2)
                        {
                            sid2serviceType[Tools.MyStrings.SafeToInt(pairs[ii])] = Tools.MyStrings.SafeToInt(pairs[ii + 1]);
                        }
                        StaticProgEngineEvents.OnPatParserSidListReceive(new DeviceID(param), chPat, sid2serviceType);
                    }
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Builds the requested channel list and sends it to the engine. Nothing is sent when no
        /// handler is attached, when there is no current channel in mode 1, when param is neither 0
        /// nor 1, or when the list is null or empty.
        /// </summary>
        void GetUnmanagedChannelList(int param)
        {
            if (StaticProgEngineEvents.OnGetChannelList == null)
                return;
            List<Channel> channels = null;
            List<String> tunersOutOpt = new List<string>();
            switch (param)
            {
                case 0:
                        channels = StaticProgEngineEvents.OnGetChannelList(
                            BaseTypes.ChannelsTreeFormat.ESubListType.CurrentChannelList,
                            null,
                            tunersOutOpt);
                    break;
                case 1:
                    Channel curr = CurrentGraph.GetCurrentChannel();
                    if (curr == null)
                        return;
                        channels = StaticProgEngineEvents.OnGetChannelList(
                            BaseTypes.ChannelsTreeFormat.ESubListType.Transponder,
                            curr,
                            tunersOutOpt);
                    break;
            }
            if (channels == null || channels.Count == 0)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (Channel ch in channels)
            {
                // The separator goes only between entries, each on its own line. For example, two
                // channels give "ch1", a separator line, then "ch2".
                if (sb.Length > 0)
                    sb.AppendLine(JniTextConvertor.ListSeparator);
                sb.AppendLine(JniTextConvertor.JniFromChannel(ch));
            }
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_UiCommandResult(CMD_RequestChannelList, sb.ToString());
        }
        public void OnRemoteControlKey(string key)
        {
            BaseEngineCP.StaticProgEngineEvents.OnRemoteControl?.Invoke(key);
        }
        public void OnChannelTextInfo(ChannelTextInfo info, string channel)
        {
            // The channel string is converted into the info object before forwarding. A null
            // string leaves m_Channel null.
            info.m_Channel = channel == null ? null : JniTextConvertor.JniToChannel(channel);
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.DoChannelTextInfo2(info);
        }

        public void OnMPOpenUrl(GraphID graphID, int setChID, string url)
        {
            // Only a ProgDvbGraph has the UI player. Unknown graph ids and other graph types are
            // ignored.
            Graph gr = ProgEngineWrapper.Owner.FindGraphByID(graphID);
            if (gr != null && gr is ProgDvbGraph)
            {
                ((ProgDvbGraph)gr)._UIPlayerForProgEngineManager.PlayUrl(setChID, url, false);
            }
        }

        public void OnChangePlaybackMode(GraphID graphID, int setChID, int mode)
        {
            Graph gr = ProgEngineWrapper.Owner.FindGraphByID(graphID);
            if (gr != null && gr is ProgDvbGraph)
            {
                ((ProgDvbGraph)gr)._UIPlayerForProgEngineManager.ChangePlaybackMode(setChID, (EChannelPlaybackModeTag)mode);
            }
        }
        /// <summary>
        /// Runs the engine's UI-thread call on the UI thread and blocks the calling thread until
        /// that call has finished.
        /// </summary>
        public void UiCall(int param)
        {
            using (System.Threading.AutoResetEvent wait = new System.Threading.AutoResetEvent(false))
            {
                ProgEngineWrapper.Owner.Threads_UIRun(
                    new NoPCL.SimpleEventHandler(() =>
                    {
                        EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_UIThreadCall(param);
                        // Signals only after EnAPI_UIThreadCall returns, so UiCall cannot return
                        // while the call is still running.
                        wait.Set();
                    }));
                // The wait happens inside the using block, so the event is not disposed before the
                // UI-thread delegate sets it.
                wait.WaitOne();
            }
        }
        public void OnMosaicImage(BaseEngine.Mosaic.EResult result, string chID, IntPtr bmp)
        {
            if (StaticProgEngineEvents.OnMosaicImageReceive != null)
            {
                StaticProgEngineEvents.OnMosaicImageReceive(result, JniToChannelID(chID), bmp);
            }
        }

        public IntPtr GetMainWinHandleForEngineStart()
        {
            return CpcEnginesManager.Owner.GetMainWinHandleForEngineStart();
        }

        /// <summary>
        /// Init parameters come from CpcEnginesCustomManager's custom mode and its parameters. The
        /// error text filled by the platform call stays local to this method.
        /// </summary>
        public void PreinitIfNeed(string logPath, BaseEngineCP.ELogMode logMode)
        {
            string errorReturn = "";
            BaseEngineCP.EngineInitParams initParams = new BaseEngineCP.EngineInitParams();
            initParams.CustomMode = CpcEnginesCustomManager.EngineCustomMode;
            initParams.CustomParams = CpcEnginesCustomManager.EngineCustomModeParams;
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.PreinitIfNeed(initParams, logPath, logMode, ref errorReturn);
        }
    }
}
