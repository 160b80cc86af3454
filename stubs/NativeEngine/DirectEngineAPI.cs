// Stand-in for the native playback/recording/tuner engine that the program drives through
// BaseEngineCP.IEnginePlatformApi and that calls back through IDirectEngineApiBackApiOwner.
// It keeps plain books: pre-init, start/stop, started devices, graphs and the channel set on each,
// settings. A recording writes the file it is given and, when stopped or when its duration ends,
// reports through OnUpdateRecordState with its finish action. Setting a channel sends the graph
// events a real engine sends. No video, no tuner, no network: what only a stream or a tuner gives
// (scans, scanned channels, CI, guide events) is not produced here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    public class DirectEngineAPI : IEnginePlatformApi
    {
        class GraphState
        {
            public int m_ID;
            public string m_Channel;
            public DeviceID m_DevID;
        }

        class Recording
        {
            public int m_ID;
            public int m_GraphID;
            public string m_FileName;
            public int m_FinishAction;
            public Timer m_Timer;
        }

        object m_Lock = new object();
        IDirectEngineApiBackApiOwner m_Owner;
        string m_LogsPath;
        bool m_bLogEnabled;
        string m_LogPath;
        int m_LogLevel;
        bool m_bPreinitDone;
        bool m_bStarted;
        int m_LastGraphID;
        int m_LastRecordID;
        Dictionary<int, GraphState> m_Graphs = new Dictionary<int, GraphState>();
        Dictionary<int, Recording> m_Records = new Dictionary<int, Recording>();
        HashSet<uint> m_StartedDevices = new HashSet<uint>();
        Dictionary<string, string> m_Settings = new Dictionary<string, string>();

        /// <summary>
        /// The last answer of the host per UI command (EnAPI_UiCommandResult).
        /// </summary>
        public Dictionary<int, string> UiCommandResults = new Dictionary<int, string>();

        public DirectEngineAPI(IDirectEngineApiBackApiOwner owner, string logsPath, bool logEnabled)
        {
            m_Owner = owner;
            m_LogsPath = logsPath;
            m_bLogEnabled = logEnabled;
        }

        void Log(string s)
        {
            if (m_LogLevel <= 0 || string.IsNullOrEmpty(m_LogPath))
                return;
            try
            {
                File.AppendAllText(Path.Combine(m_LogPath, "engine.log"), DateTime.Now.ToString("s") + " " + s + Environment.NewLine);
            }
            catch (IOException)
            {
                // A log that cannot be written is skipped; the engine goes on.
            }
        }

        public override bool IsPossible() { return true; }

        public override void EnAPI_EnableLog(string logPath, int loglevel)
        {
            m_LogPath = logPath;
            m_LogLevel = loglevel;
        }

        public override bool EnAPI_Preinit(bool bNoGraphMode, string configPath, bool bRestartApplication, bool bEnableCrashReport, bool bServiceMode, int customMode, string customParams)
        {
            m_bPreinitDone = true;
            Log("Preinit config=" + configPath + " noGraph=" + bNoGraphMode + " custom=" + customMode);
            return true;
        }

        /// <summary>
        /// An engine not pre-initialised yet asks its owner for the pre-init first.
        /// </summary>
        public override bool EnAPI_Start()
        {
            if (!m_bPreinitDone && m_Owner != null)
                m_Owner.PreinitIfNeed(m_LogsPath, m_bLogEnabled ? ELogMode.Enabled : ELogMode.Disabled);
            m_bStarted = m_bPreinitDone;
            Log("Start " + m_bStarted);
            return m_bStarted;
        }

        public override bool EnAPI_UnregistrationBackApi()
        {
            m_Owner = null;
            return true;
        }

        public override void EnAPI_UiCommandResult(int cmd, string s)
        {
            lock (m_Lock)
                UiCommandResults[cmd] = s;
        }

        public override string GetAboutEngineInfo() { return "Native engine stand-in: no tuner, no video"; }

        public override void EnAPI_Stop()
        {
            List<int> graphs;
            lock (m_Lock)
                graphs = m_Graphs.Keys.ToList();
            foreach (int id in graphs)
                EnAPI_Graph_Close(new GraphID(id));
            lock (m_Lock)
            {
                m_StartedDevices.Clear();
                m_bStarted = false;
            }
            Log("Stop");
        }

        public override void EnAPI_Engine_OnAppState(EApplicationState state) { }
        public override void EnAPI_UIThreadCall(int param) { }

        // No video: there is no surface or window to place.
        public override void EnAPI_Graph_SetSurfaceOrParentWnd(GraphID id, MySurfaceWrapper v, string debugStr) { }
        public override void EnAPI_Graph_Video_MoveWindow(GraphID id, int x, int y, int w, int h, bool needToForeground) { }

        /// <summary>
        /// Opens the channel on the graph (a new graph when the id is empty or unknown). A changed
        /// channel sends: before-stop of the old channel, after-change-graph for a new graph,
        /// init-render, and the tuner state.
        /// </summary>
        public override GraphID EnAPI_SetChannel(GraphID graphID, string chParams, string provParams, string extFields, Int64 utcStartTime, ESetChildChannelMode setmode, int forcePlaybackMode, int IDOfSetChannelOperation, out bool isChannelChanged)
        {
            isChannelChanged = false;
            Channel ch = JniTextConvertor.JniToChannel(chParams);
            GraphState g;
            bool isNew, hadChannel;
            IDirectEngineApiBackApiOwner owner;
            lock (m_Lock)
            {
                if (!m_bStarted || ch == null)
                    return new GraphID();
                isNew = !m_Graphs.TryGetValue(graphID.m_ID, out g);
                if (isNew)
                {
                    g = new GraphState() { m_ID = ++m_LastGraphID };
                    m_Graphs[g.m_ID] = g;
                }
                hadChannel = g.m_Channel != null;
                isChannelChanged = g.m_Channel != chParams || setmode == ESetChildChannelMode.ApplyDynamicUrlValue;
                g.m_Channel = chParams;
                g.m_DevID = ch.m_ID.m_DevID;
                owner = m_Owner;
            }
            Log("SetChannel graph=" + g.m_ID + " " + ch.m_Caption);
            if (isChannelChanged && owner != null)
            {
                if (hadChannel)
                    owner.OnGraphEvent(DirectEngineApiBackApiOwner.GE_BeforeStopOldChannelOnGraph, g.m_ID, 0);
                if (isNew)
                    owner.OnGraphEvent(DirectEngineApiBackApiOwner.GE_AfterChangeGraph, g.m_ID, 0);
                owner.OnGraphEvent(DirectEngineApiBackApiOwner.GE_InitRender, g.m_ID, 0);
                owner.OnChangeTunerState(new GraphID(g.m_ID), (int)ENetworkConnectionStatus.Connected, 0, 0);
            }
            return new GraphID(g.m_ID);
        }

        public override bool EnAPI_PlaybackFile(string fname, bool isTest) { return false; }
        public override TimeSpan EnAPI_SetTransponder(string trInfo, string provParams, string EpgChannel) { return TimeSpan.Zero; }
        public override bool EnAPI_SetSubtitles(bool en, int pid, bool isTeletext) { return false; }
        public override bool EnAPI_SetAudioPid(GraphID graphID, int type, int pid) { return false; }

        GraphState Find(GraphID id)
        {
            GraphState g;
            return m_Graphs.TryGetValue(id.m_ID, out g) ? g : null;
        }

        public override String EnAPI_Graph_GetChannel(GraphID graphID)
        {
            lock (m_Lock)
            {
                GraphState g = Find(graphID);
                return g == null || g.m_Channel == null ? "" : g.m_Channel;
            }
        }

        public override String EnAPI_Graph_GetSubChannels(int graphID) { return ""; }

        public override void EnAPI_StopChannel(GraphID graphID) { }
        public override bool EnAPI_Graph_Pause(GraphID graphID) { return false; }
        public override bool EnAPI_Graph_IsPaused(GraphID graphID) { return false; }
        public override string EnAPI_Graph_CreateScreenShot(GraphID graphID, string fname) { return null; }
        public override string EnAPI_GetMemoryReport() { return ""; }
        public override string EnAPI_ThGetAllState(ref string criticalMessage) { return ""; }

        /// <summary>
        /// Tuner state for a device (0 = all): one line "graphID,state,bufferLevel,peers" per graph
        /// with a channel. Other state modes are not kept.
        /// </summary>
        public override string EnAPI_ThGetState(uint graphOfDevID, EStateMode sm)
        {
            if (sm != EStateMode.TunerStateForDevice)
                return "";
            lock (m_Lock)
            {
                IEnumerable<GraphState> gs = m_Graphs.Values.Where(g => g.m_Channel != null && (graphOfDevID == 0 || g.m_DevID.All == graphOfDevID));
                return string.Join("\n", gs.Select(g => g.m_ID + "," + (int)ENetworkConnectionStatus.Connected + ",0,0"));
            }
        }

        public override bool EnAPI_Graph_ChangePosition(GraphID graphID, int deltaSeconds, int generation) { return false; }

        // Only a media player with its own buffering reports here; the stand-in plays nothing.
        public override void EnAPI_MediaPlayerPlusPlayState(int bufferingOrMinusForPlay) { }

        /// <summary>
        /// Writes the file (the channel's text form stands for the stream) and answers the record id
        /// as decimal text; null when the graph plays nothing or the file cannot be written. A
        /// positive duration ends the recording by itself (RecordStopedFromEngine).
        /// </summary>
        public override string EnAPI_Record_ThStart(BaseEngine.GraphID graphID, string filename, bool isManual, int durationSecondsOrMinus, int finishAction)
        {
            lock (m_Lock)
            {
                GraphState g = Find(graphID);
                if (g == null || g.m_Channel == null)
                    return null;
                try
                {
                    File.WriteAllText(filename, g.m_Channel);
                }
                catch (Exception e)
                {
                    Log("Record " + filename + ": " + e.Message);
                    return null;
                }
                Recording r = new Recording() { m_ID = ++m_LastRecordID, m_GraphID = g.m_ID, m_FileName = filename, m_FinishAction = finishAction };
                m_Records[r.m_ID] = r;
                if (durationSecondsOrMinus > 0)
                    r.m_Timer = new Timer(o => StopRecord((Recording)o, ERecordUpdateType.RecordStopedFromEngine), r, durationSecondsOrMinus * 1000L, Timeout.Infinite);
                Log("Record " + r.m_ID + " " + filename);
                return r.m_ID.ToString();
            }
        }

        void StopRecord(Recording r, ERecordUpdateType type)
        {
            IDirectEngineApiBackApiOwner owner;
            lock (m_Lock)
            {
                if (!m_Records.Remove(r.m_ID))
                    return;
                if (r.m_Timer != null)
                    r.m_Timer.Dispose();
                owner = m_Owner;
            }
            Log("Record " + r.m_ID + " " + type);
            if (owner != null)
                owner.OnUpdateRecordState(new RecordProcessID(new GraphID(r.m_GraphID), r.m_ID), r.m_FileName, type, (ESchedulerCommand)r.m_FinishAction);
        }

        void StopRecords(int graphID)
        {
            List<Recording> list;
            lock (m_Lock)
                list = m_Records.Values.Where(r => r.m_GraphID == graphID).ToList();
            foreach (Recording r in list)
                StopRecord(r, ERecordUpdateType.Finished);
        }

        public override void EnAPI_Record_ThStop(GraphID graphID, int recordID)
        {
            Recording r;
            lock (m_Lock)
            {
                if (!m_Records.TryGetValue(recordID, out r) || r.m_GraphID != graphID.m_ID)
                    return;
            }
            StopRecord(r, ERecordUpdateType.Finished);
        }

        public override string EnAPI_Record_GetPossibility(GraphID graphID) { return null; }
        public override string EnAPI_Record_GetState(GraphID graphID, int recordID) { return ""; }
        public override bool EnAPI_Record_SetClipParameters(RecordProcessID id, string fname, DateTime endTime, int finishaction) { return false; }
        public override void EnAPI_Graph_SetObject(GraphID graphid, EObjectType objectType, IntPtr v) { }

        /// <summary>
        /// AnyRecordID: the id of a recording running in the graph, or zero. Other objects are not kept.
        /// </summary>
        public override IntPtr EnAPI_Graph_GetObject(GraphID graphid, EObjectType objectType)
        {
            if (objectType != EObjectType.AnyRecordID)
                return IntPtr.Zero;
            lock (m_Lock)
            {
                Recording r = m_Records.Values.FirstOrDefault(x => x.m_GraphID == graphid.m_ID);
                return r == null ? IntPtr.Zero : new IntPtr(r.m_ID);
            }
        }

        /// <summary>
        /// Devices: the started ones, one id a line. The stand-in has no codecs or CA modules.
        /// </summary>
        public override string EnAPI_Devices_GetList(EModuleListType typeofList)
        {
            lock (m_Lock)
                return typeofList == EModuleListType.Devices ? string.Join("\n", m_StartedDevices) : "";
        }

        /// <summary>
        /// Device ids (DeviceID.All) separated by ','.
        /// </summary>
        public override bool EnAPI_Devices_StartDevices(string devices)
        {
            lock (m_Lock)
            {
                foreach (string s in (devices ?? "").Split(','))
                {
                    uint id;
                    if (uint.TryParse(s.Trim(), out id))
                        m_StartedDevices.Add(id);
                }
            }
            Log("StartDevices " + devices);
            return true;
        }

        public override int EnApi_Device_StaticCheckAttributes(DeviceID dev, BaseEngine.DeviceInfo.EAttributes attr) { return 0; }

        public override void EnAPI_SetVolume_loc(int v) { }

        public override string EnAPI_ThMediaProperties(GraphID graphID) { return ""; }

        // There is no audio processor: it is never present and takes no bands or spectrum.
        public override void EnAPI_AP_SetSettings(bool enabled, bool equalizerEnabled, int agcPeriudMS, bool agcFirstPeriud) { }
        public override bool EnAPI_AP_Equalizer_SetBands(int master, int b0, int b1, int b2, int b3, int b4, int b5, int b6, int b7, int b8, int b9) { return false; }
        public override EAPState EnAPI_AP_IsPressent() { return EAPState.None; }
        public override bool EnAPI_AP_Specter_Enable(bool en) { return false; }
        public override string EnAPI_AP_Specter_GetValues(int count, int max) { return ""; }

        public override bool EnAPI_SetSettings(string rec, string av, string dvb, string ts, string other, string lng)
        {
            lock (m_Lock)
            {
                m_Settings["rec"] = rec;
                m_Settings["av"] = av;
                m_Settings["dvb"] = dvb;
                m_Settings["ts"] = ts;
                m_Settings["other"] = other;
                m_Settings["lng"] = lng;
            }
            return true;
        }

        public override void EnAPI_SetCodecs(int posibility, string codecs, bool bRemuxForOpenMAX, bool bSavePictureFromPreviousChannel)
        {
            lock (m_Lock)
                m_Settings["codecs"] = codecs;
        }

        public override string EnAPI_EnumCodecs(string type) { return ""; }
        public override bool EnAPI_ShowCodecProperties(IntPtr wndHandleOrNull, bool graph, string caption, string id) { return false; }
        public override EEngineCodecsCaps EnAPI_GetEngineCodecsCaps() { return EEngineCodecsCaps.None; }

        public override bool EnAPI_Graph_Select(GraphID graphID) { return false; }

        /// <summary>
        /// Recordings of the graph end (Finished) and the graph goes.
        /// </summary>
        public override bool EnAPI_Graph_Close(GraphID graphID)
        {
            StopRecords(graphID.m_ID);
            lock (m_Lock)
                return m_Graphs.Remove(graphID.m_ID);
        }

        /// <summary>
        /// Graph ids separated by ','.
        /// </summary>
        public override string EnAPI_GraphsGetList()
        {
            lock (m_Lock)
                return string.Join(",", m_Graphs.Keys);
        }

        // Scanner: without a tuner nothing is scanned or found.
        public override bool EnAPI_Scanner_Create(string providerParams, bool blindSearchMode) { return false; }
        public override void EnAPI_Scanner_Destroy() { }
        public override bool EnAPI_Scanner_ScanTransponder(BaseTypes.TransponderInfo tr) { return false; }

        public override string EnAPI_Scanner_GetChannels(int fromIndex) { return ""; }
        public override string EnAPI_Scanner_GetDeliverySystemInfo() { return ""; }
        public override bool EnAPI_Scanner_DoAbort() { return true; }
        public override string EnAPI_Scanner_UpdateChannel(string oldChannel) { return oldChannel; }

        // Teletext comes from a stream; there are no pages.
        public override bool EnAPI_Teletext_SetSettings(bool enableParser, int codepage) { return true; }
        public override string EnAPI_Teletext_GetPage(int page, int subpage) { return null; }
        public override string EnAPI_Teletext_GetPagesAccessMask() { return ""; }
        public override string EnAPI_Teletext_GetSubPagesAccessMask(int pagenum) { return ""; }
        public override string EnAPI_Teletext_GetState(Int64 numberofupdate) { return ""; }

        public override string CPP_GetMAC() { return ""; }
        public override void CPP_SaveText(string fname, string text, bool isAppnedOrNew) { }
    }
}
