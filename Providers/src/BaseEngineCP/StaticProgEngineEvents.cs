/*
 * Acts as a process-wide static hub between engine code and its listeners, and declares the
 * stream-item model and the abstract platform API. Notifications take one of two routes. Public
 * static delegate fields can be assigned and invoked directly. Six lock-guarded private events are
 * joined through paired _AddEvent/_RemoveEvent methods and fired through a Do* method. Each
 * guarded event has its own lock object, so listeners of one event never block those of another.
 */
using System;
using System.Collections.Generic;
using BaseTypes;
using ChannelsTreeFormat = BaseTypes.ChannelsTreeFormat;
using BaseEngine;

namespace BaseEngineCP
{
    public class StaticProgEngineEvents
    {
        /// <summary>
        /// These are the handler signatures for the notifications below. Each public static field
        /// further down holds at most one combined delegate of its type.
        /// </summary>
        public delegate void OnRemoteControlKeyHandler(string key);
        public delegate void OnAddNewEventHandler(NewEpgEventParams rawID, EpgEvent ev);
        public delegate void OnStartAceStreamHandler();
        public delegate void OnDVBDeviceBusyHandler();
        public delegate void OnTimeshiftOverfillHandler(GraphID id);
        public delegate void OnRequestPositionerDelayHandler(TimeSpan delay);
        public delegate void OnAskAccessAuthenticationHandler(DeviceID devID, string realm);
        /// <summary>
        /// This handler and the next two return a value. When several methods are combined into one
        /// delegate, invoking it yields only the result of the last one.
        /// </summary>
        public delegate bool OnChannelChangeHandler(ChannelID chID);
        public delegate string RequestXmltvGuideHandler();
        public delegate List<Channel> GetChannelListHandler(ChannelsTreeFormat.ESubListType slt, Channel chForTransponder, List<string> folders);
        public delegate void ReceiveChannelListHandler(List<Channel> list);
        public delegate void PatParserSidListReceiveHandler(DeviceID devID, Channel base_channel, Dictionary<int, int> list);
        public delegate void MosaicImageReceiveHandler(BaseEngine.Mosaic.EResult result, ChannelID ch, IntPtr bitmap);
        public delegate void OnPlayTimePmtParserChannelUpdateHandler(GraphID graph, Channel channel, bool firstScanAfterSid0, ChannelID oldChannelID);
        public delegate void OnUpdateRecordStateHandler(RecordProcessID graphid, ERecordUpdateType state, string fname, ESchedulerCommand finishComand);
        public delegate void OnTunerStatusHandler(GraphID graphID, ENetworkConnectionStatus s, int bufferLevel, int peers);
        public delegate void OnTextSubtitlesHandler(GraphID graphID, int charsPerLine, string line3, List<string> lines);
        public delegate void OnBitmapSubtitlesHandler(GraphID graphID, BitmapSubtitlesParams bmp);
        public delegate void OnDvbEpgPressentHandler();
        public delegate void OnMediaPropertiesHandler(GraphID graphID, MediaProperties mp);

        /// <summary>
        /// These slots have no locking. Assigning with = replaces any earlier handler, while +=
        /// combines with it. Each slot stays null until it is set, so a caller must check for null
        /// before invoking.
        /// </summary>
        public static OnRemoteControlKeyHandler OnRemoteControl;
        public static OnAddNewEventHandler OnAddNewEvent;
        public static OnStartAceStreamHandler OnStartAceStream;
        public static OnDVBDeviceBusyHandler OnDVBDeviceBusy;
        public static OnTimeshiftOverfillHandler OnTimeshiftOverfill;
        public static OnRequestPositionerDelayHandler OnRequestPositionerDelay;
        public static OnAskAccessAuthenticationHandler OnAskAccessAuthentication;
        public static OnChannelChangeHandler OnChannelChange;
        public static RequestXmltvGuideHandler OnRequestXmltvGuide;
        public static GetChannelListHandler OnGetChannelList;
        public static ReceiveChannelListHandler OnPatReceiveScannedChannels;
        public static PatParserSidListReceiveHandler OnPatParserSidListReceive;
        public static MosaicImageReceiveHandler OnMosaicImageReceive;
        public static OnPlayTimePmtParserChannelUpdateHandler OnPlayTimePmtParserChannelUpdate;

        /// <summary>
        /// Each private event below is paired with its own lock object. The lock is taken for add,
        /// remove and dispatch alike, so a subscribe or unsubscribe on another thread waits until a
        /// running dispatch has returned.
        /// </summary>
        private static object csUpdateRecordState = new object();
        /// <summary>
        /// Private events can only be reached through the _AddEvent/_RemoveEvent and Do* wrappers.
        /// Because of this, every access goes through the matching lock.
        /// </summary>
        private static event OnUpdateRecordStateHandler UpdateRecordState2 = null;
        private static object csTunerStatusChanged = new object();
        private static event OnTunerStatusHandler TunerStatusChanged2 = null;
        private static object csTextSubtitles = new object();
        private static event OnTextSubtitlesHandler TextSubtitles2 = null;
        private static object csBitmapSubtitles = new object();
        private static event OnBitmapSubtitlesHandler BitmapSubtitles = null;
        private static object csOnDvbEpgPressent = new object();
        private static event OnDvbEpgPressentHandler DvbEpgPressent = null;
        private static object csMediaPropertiesChanged = new object();
        private static event OnMediaPropertiesHandler MediaPropertiesChanged2 = null;

        /// <summary>
        /// Adds p to the record-state listeners while holding csUpdateRecordState. Adding the same
        /// handler twice makes it run twice per dispatch.
        /// </summary>
        public static void UpdateRecordState_AddEvent(OnUpdateRecordStateHandler p)
        {
            lock (csUpdateRecordState)
            {
                UpdateRecordState2 += p;
            }
        }

        /// <summary>
        /// Removes the last registration of p. Removing a handler that was never added leaves the
        /// list unchanged and throws nothing.
        /// </summary>
        public static void UpdateRecordState_RemoveEvent(OnUpdateRecordStateHandler p)
        {
            lock (csUpdateRecordState)
            {
                UpdateRecordState2 -= p;
            }
        }

        /// <summary>
        /// Runs every registered record-state handler synchronously, in registration order, on the
        /// calling thread while the lock is held. A handler may add or remove handlers from this
        /// same thread, since the lock is re-entrant, but the change only takes effect from the
        /// next dispatch. If a handler throws, the remaining handlers are skipped and the exception
        /// reaches the caller; the lock is still released.
        /// </summary>
        public static void DoUpdateRecordState(RecordProcessID id, ERecordUpdateType state, string fname, ESchedulerCommand finishComand)
        {
            lock (csUpdateRecordState)
            {
                // An event with no subscribers is null, so invoking it without this check would
                // throw NullReferenceException.
                if (UpdateRecordState2 != null)
                    UpdateRecordState2(id, state, fname, finishComand);
            }
        }

        /// <summary>
        /// Tuner status follows the same add, remove and dispatch pattern as record state, guarded
        /// by csTunerStatusChanged.
        /// </summary>
        public static void TunerStatusChanged_AddEvent(OnTunerStatusHandler p)
        {
            lock (csTunerStatusChanged)
            {
                TunerStatusChanged2 += p;
            }
        }

        /// <summary>
        /// Removes the last registration of p; a handler that is not registered is ignored.
        /// </summary>
        public static void TunerStatusChanged_RemoveEvent(OnTunerStatusHandler p)
        {
            lock (csTunerStatusChanged)
            {
                TunerStatusChanged2 -= p;
            }
        }

        /// <summary>
        /// Sends tuner status for one graph to all listeners while the lock is held. bufferLevel
        /// and peers are passed through unchanged, so their ranges are whatever the caller
        /// supplies.
        /// </summary>
        public static void DoTunerStatus(GraphID graphID, ENetworkConnectionStatus s, int bufferLevel, int peers)
        {
            lock (csTunerStatusChanged)
            {
                if (TunerStatusChanged2 != null)
                    TunerStatusChanged2(graphID, s, bufferLevel, peers);
            }
        }

        /// <summary>
        /// Text subtitles use the same guarded pattern, with csTextSubtitles as the lock.
        /// </summary>
        public static void TextSubtitles_AddEvent(OnTextSubtitlesHandler p)
        {
            lock (csTextSubtitles)
            {
                TextSubtitles2 += p;
            }
        }

        public static void TextSubtitles_RemoveEvent(OnTextSubtitlesHandler p)
        {
            lock (csTextSubtitles)
            {
                TextSubtitles2 -= p;
            }
        }

        /// <summary>
        /// The same List instance of lines goes to every handler in turn, so a handler that
        /// modifies it changes what later handlers see.
        /// </summary>
        public static void DoTextSubtitles(GraphID graphID, int charsPerLine, string line3, List<string> lines)
        {
            lock (csTextSubtitles)
            {
                if (TextSubtitles2 != null)
                    TextSubtitles2(graphID, charsPerLine, line3, lines);
            }
        }

        /// <summary>
        /// The bitmap-subtitle event has no 2 suffix, unlike its neighbours, but it follows the
        /// same lock pattern with csBitmapSubtitles.
        /// </summary>
        public static void BitmapSubtitles_AddEvent(OnBitmapSubtitlesHandler p)
        {
            lock (csBitmapSubtitles)
            {
                BitmapSubtitles += p;
            }
        }

        public static void BitmapSubtitles_RemoveEvent(OnBitmapSubtitlesHandler p)
        {
            lock (csBitmapSubtitles)
            {
                BitmapSubtitles -= p;
            }
        }

        /// <summary>
        /// Dispatches bitmap subtitles for one graph under csBitmapSubtitles. With no subscribers
        /// it does nothing.
        /// </summary>
        public static void DoBitmapSubtitles(GraphID graphID, BitmapSubtitlesParams bmp)
        {
            lock (csBitmapSubtitles)
            {
                if (BitmapSubtitles != null)
                    BitmapSubtitles(graphID, bmp);
            }
        }

        /// <summary>
        /// Registers a listener for the parameterless EPG-present notification, guarded by
        /// csOnDvbEpgPressent.
        /// </summary>
        public static void OnDvbEpgPressent_AddEvent(OnDvbEpgPressentHandler p)
        {
            lock (csOnDvbEpgPressent)
            {
                DvbEpgPressent += p;
            }
        }

        public static void OnDvbEpgPressent_RemoveEvent(OnDvbEpgPressentHandler p)
        {
            lock (csOnDvbEpgPressent)
            {
                DvbEpgPressent -= p;
            }
        }

        /// <summary>
        /// Fires the EPG-present notification, which carries no data; with no subscribers it does
        /// nothing.
        /// </summary>
        public static void DoDvbEpgPressent()
        {
            lock (csOnDvbEpgPressent)
            {
                if (DvbEpgPressent != null)
                    DvbEpgPressent();
            }
        }

        /// <summary>
        /// Media-property listeners use their own lock, so a slow media-properties handler never
        /// delays subtitle or tuner-status dispatch.
        /// </summary>
        public static void MediaPropertiesChanged_AddEvent(OnMediaPropertiesHandler p)
        {
            lock (csMediaPropertiesChanged)
            {
                MediaPropertiesChanged2 += p;
            }
        }

        public static void MediaPropertiesChanged_RemoveEvent(OnMediaPropertiesHandler p)
        {
            lock (csMediaPropertiesChanged)
            {
                MediaPropertiesChanged2 -= p;
            }
        }

        /// <summary>
        /// Runs each media-properties handler in order with the same graph ID and MediaProperties
        /// argument.
        /// </summary>
        public static void DoMediaProperties(GraphID graphID, MediaProperties mp)
        {
            lock (csMediaPropertiesChanged)
            {
                if (MediaPropertiesChanged2 != null)
                    MediaPropertiesChanged2(graphID, mp);
            }
        }
    }

    /// <summary>
    /// One entry in a selectable list of streams for a channel. It is built in one of three ways:
    /// from a real language stream, from a URL, or from a plain index encoded into a synthetic
    /// stream whose PID is offset by 100.
    /// </summary>
    public class StreamItem
    {
        public string Text;
        public bool IsSubtitles;
        public Channel Channel;
        public ChannelLngStream LngStream;
        public BaseEngine.SubChannelUrl Url;

        /// <summary>
        /// Reverses the +100 offset applied by the index constructor: index 2 is stored as PID 102
        /// and reads back as 2. For items built from a real stream, the result is that PID minus
        /// 100, which is negative for PIDs below 100. For URL-built items LngStream is null, so
        /// reading this throws NullReferenceException.
        /// </summary>
        public int IndexFromPid
        {
            get { return LngStream.m_Pid - 100; }
        }

        /// <summary>
        /// IsSubtitles is derived from the stream type, so lngstream must not be null. Url stays
        /// null for this kind of item.
        /// </summary>
        public StreamItem(Channel ch, string text, ChannelLngStream lngstream)
        {
            Channel = ch;
            Text = text;
            LngStream = lngstream;
            IsSubtitles = lngstream.m_StreamType == EStreamTypes.Subtitle;
        }

        /// <summary>
        /// This is a URL-backed item, always non-subtitle. LngStream stays null, so IndexFromPid
        /// must not be used on it.
        /// </summary>
        public StreamItem(Channel ch, string text, BaseEngine.SubChannelUrl url)
        {
            Channel = ch;
            Text = text;
            Url = url;
            IsSubtitles = false;
        }

        /// <summary>
        /// Builds a synthetic ChannelLngStream so that index-based items can go through code that
        /// expects a PID and a stream type.
        /// </summary>
        public StreamItem(Channel ch, string text, int index, bool isSubtitles)
        {
            Channel = ch;
            Text = text;
            Url = null;
            IsSubtitles = isSubtitles; 
            LngStream = new ChannelLngStream();
            // The cast is unchecked by default, so a sum outside 0..65535 wraps modulo 65536
            // instead of failing. For example, index -101 gives -1, which becomes 65535.
            LngStream.m_Pid = (UInt16)(index + 100);
            // The stream type follows the flag: false gives Audio and true gives Subtitle, which
            // keeps IsSubtitles and m_StreamType consistent.
            LngStream.m_StreamType = !isSubtitles ? EStreamTypes.Audio : EStreamTypes.Subtitle;
        }
    }
    
    /// <summary>
    /// The abstract contract an engine backend implements. Abstract members must be provided.
    /// Virtual members come with defaults that report no support (false, null, IntPtr.Zero or 0),
    /// so a backend only overrides the optional features it has.
    /// </summary>
    public abstract class IEnginePlatformApi
    {
        /// <summary>
        /// Process-wide slots for the active backend and the string convertor. They start null, and
        /// nothing in this class assigns them.
        /// </summary>
        public static IEnginePlatformApi g_EnginePlatformApi;
        public static IStringToEngineBaseConvertor g_StringToEngineBaseConvertor;

        /// <summary>
        /// Selects which piece of state EnAPI_ThGetState returns as a string for the given graph or
        /// device.
        /// </summary>
        public enum EStateMode
        {
            CriticalMessage,
            MediaParamsShort,
            MediaParamsLong,
            Timeshift,
            TunerStateForGraph,
            TunerStateForDevice,
            PlaybackFileName,
            MediaChannelStatus,
            BuffersInfo,
            IsSyncRecording,
            InpurtTraffic,
            UtcStartTime,
        }

        /// <summary>
        /// Selects which per-graph value EnAPI_Graph_SetObject stores and EnAPI_Graph_GetObject
        /// returns as an IntPtr.
        /// </summary>
        public enum EObjectType
        {
            AnyRecordID,
            ManualRecordID,
            Tag,
            IsVideoWindowPresentTmp,
            DeviceID,
        }
        /// <summary>
        /// The result type of EnAPI_AP_IsPressent.
        /// </summary>
        public enum EAPState
        { None, PresentButWaitChannel, Present }

        /// <summary>
        /// Explicit numbers keep each ID's value fixed even if members are reordered or inserted.
        /// These IDs are used by EnAPI_Video_SetParam and EnAPI_Video_GetParam, whose defaults
        /// ignore the ID.
        /// </summary>
        public enum EVideoParamID
        {
            Zoom = 1,
            Ratio = 2,
            LetterBox = 3,
            Format3D = 4,
            Brightness = 5,
            Contrast = 6,
            Saturation = 7,
            Hue = 8,
            Parallax = 9,
            ParentControlDialogMode = 10,
            MultiChannelRendering = 11
        }
        /// <summary>
        /// The outcome of Dialogs_Set. Its default implementation returns ParamsNotCorrect, so a
        /// backend without dialog support rejects every input.
        /// </summary>
        public enum EDialogResult
        {
            OK,
            OkRequestRestart,
            ParamsNotCorrect
        }

        public enum ECPDialogs
        {
            None,
            Reg,
            BDA,
            ProxyIPTV,       // new ip proxy server for all channels
            ProxyInternetTV  // new ip proxy server for internet channels
        }

        /// <summary>
        /// The values are distinct powers of two, so one caps result can combine them; for example,
        /// Amcodec plus FFmpegH265 is 5. Test each capability with a bitwise AND.
        /// </summary>
        public enum EEngineCodecsCaps
        {
            None = 0,
            Amcodec = 1,
            FFmpegAC3 = 2,
            FFmpegH265 = 4
        }

        public abstract bool IsPossible();
        
        public abstract void EnAPI_EnableLog(string logPath, int loglevel);
        /// <summary>
        /// The parameter list mirrors the fields of EngineInitParams in order, with CustomMode
        /// passed as an int.
        /// </summary>
        public abstract bool EnAPI_Preinit(bool bNoGraphMode, string configPath, bool bRestartApplication, bool bEnableCrashReport, bool bServiceMode, int customMode, string customParams);
        public abstract bool EnAPI_Start();
        public abstract bool EnAPI_UnregistrationBackApi();
        public abstract void EnAPI_UiCommandResult(int cmd, string s);
        public abstract string GetAboutEngineInfo();
        public abstract void EnAPI_Stop();

        public abstract void EnAPI_Engine_OnAppState(EApplicationState state);
        public abstract void EnAPI_UIThreadCall(int param);
        public abstract void EnAPI_Graph_SetSurfaceOrParentWnd(GraphID id, MySurfaceWrapper v,string debugStr);
        public abstract void EnAPI_Graph_Video_MoveWindow(GraphID id, int x, int y, int w, int h, bool needToForeground);

        /// <summary>
        /// Returns a GraphID and reports through isChannelChanged whether the channel was changed.
        /// The channel, provider and extra fields are passed as strings.
        /// </summary>
        public abstract GraphID EnAPI_SetChannel(GraphID graphID, string chParams, string provParams, string extFields, Int64 utcStartTime, ESetChildChannelMode setmode, int forcePlaybackMode, int IDOfSetChannelOperation, out bool isChannelChanged);
        public abstract bool EnAPI_PlaybackFile(string fname, bool isTest);
        public abstract TimeSpan EnAPI_SetTransponder(string trInfo, string provParams, string EpgChannel);
        public abstract bool EnAPI_SetSubtitles(bool en, int pid,bool isTeletext);
        public abstract bool EnAPI_SetAudioPid(GraphID graphID, int type, int pid);
        public abstract String EnAPI_Graph_GetChannel(GraphID graphID);
        public abstract String EnAPI_Graph_GetSubChannels(int graphID);
        public abstract void EnAPI_StopChannel(GraphID graphID);
        public abstract bool EnAPI_Graph_Pause(GraphID graphID);
        public abstract bool EnAPI_Graph_IsPaused(GraphID graphID);
        public abstract string EnAPI_Graph_CreateScreenShot(GraphID graphID, string fname);
        public abstract string EnAPI_GetMemoryReport();
        /// <summary>
        /// criticalMessage is passed by ref, so the backend can both read it and replace it
        /// alongside the returned state string.
        /// </summary>
        public abstract string EnAPI_ThGetAllState(ref string criticalMessage);
        public abstract string EnAPI_ThGetState(uint graphOfDevID, EStateMode sm);
        public abstract bool EnAPI_Graph_ChangePosition(GraphID graphID, int deltaSeconds,int generation);
        public abstract void EnAPI_MediaPlayerPlusPlayState(int bufferingOrMinusForPlay);
        public abstract string EnAPI_Record_ThStart(BaseEngine.GraphID graphID, string filename, bool isManual, int durationSecondsOrMinus, int finishAction);
        public abstract void EnAPI_Record_ThStop(GraphID graphID, int recordID);
        public abstract string EnAPI_Record_GetPossibility(GraphID graphID);
        public abstract string EnAPI_Record_GetState(GraphID graphID, int recordID);
        public abstract bool EnAPI_Record_SetClipParameters(RecordProcessID id, string fname, DateTime endTime, int finishaction);

        

        public abstract void EnAPI_Graph_SetObject(GraphID graphid, EObjectType objectType, IntPtr v);
        public abstract IntPtr EnAPI_Graph_GetObject(GraphID graphid, EObjectType objectType); 
        /// <summary>
        /// The timeshift icon, PMT refresh and ECM PID calls default to no effect, returning
        /// IntPtr.Zero or false where a value is expected.
        /// </summary>
        public virtual IntPtr EnAPI_Graph_GetTimeshiftIconUtc(DateTime st) { return IntPtr.Zero; }
        public virtual void EnAPI_Graph_UpdatePmtAgain(GraphID graphID) { }   
        public virtual bool EnAPI_Graph_SetECMPid(GraphID graphID, int pid) { return false; }  
        

        public abstract string EnAPI_Devices_GetList(EModuleListType typeofList);
        public abstract bool EnAPI_Devices_StartDevices(string devices);
        public virtual bool EnAPI_SetSyncRecordMode(bool en) { return false; }
        public virtual bool EnAPI_Devices_ShowDialog(IntPtr wndOr0, DeviceID devID) { return false; }
        public abstract int EnApi_Device_StaticCheckAttributes(DeviceID dev, BaseEngine.DeviceInfo.EAttributes attr);

        /// <summary>
        /// Defaults to null, as do the other string-returning virtual members below, for backends
        /// without this information.
        /// </summary>
        public virtual string EnAPI_Devices_GetMisInfo(DeviceID devID) { return null; }  

        
        
        public virtual bool EnApi_Device_Diseq_DoCommand(DeviceID devid, EDiseq12PositionerCmd cmd, int param) { return false; }
        
        public virtual bool EnApi_Device_PlaytimeParser_PatParserScanNewChannels(DeviceID devid, System.Collections.Generic.Dictionary<int, int> list) { return false; }

        public virtual IntPtr EnAPI_SendWmMessage(int msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

        /// <summary>
        /// The bare int is passed to the backend as-is, so its range is set by the implementation.
        /// </summary>
        public abstract void EnAPI_SetVolume_loc(int v);

        public abstract string EnAPI_ThMediaProperties(GraphID graphID);

        public abstract void EnAPI_AP_SetSettings(bool enabled, bool equalizerEnabled, int agcPeriudMS, bool agcFirstPeriud);
        public abstract bool EnAPI_AP_Equalizer_SetBands(int master, int b0, int b1, int b2, int b3, int b4, int b5, int b6, int b7, int b8, int b9);
        public abstract EAPState EnAPI_AP_IsPressent();
        public abstract bool EnAPI_AP_Specter_Enable(bool en);
        public abstract string EnAPI_AP_Specter_GetValues(int count, int max);

        public abstract bool EnAPI_SetSettings(string rec, string av, string dvb, string ts, string other, string lng);
        

        public abstract void EnAPI_SetCodecs(int posibility, string codecs, bool bRemuxForOpenMAX, bool bSavePictureFromPreviousChannel);

        public abstract string EnAPI_EnumCodecs(string type);
        public abstract bool EnAPI_ShowCodecProperties(IntPtr wndHandleOrNull, bool graph, string caption, string id);
        public virtual BaseEngine.EVideoRenderCaps EnAPI_Video_GetRenderSupportedCaps(string renderIDor0) { return BaseEngine.EVideoRenderCaps.VRC_Supported; }
        public virtual void EnAPI_Video_SetParam(GraphID graphid, EVideoParamID paramID, int value) { }   
        public virtual int EnAPI_Video_GetParam(GraphID graphid, EVideoParamID paramID) { return 0; }
        public abstract EEngineCodecsCaps EnAPI_GetEngineCodecsCaps();
        public abstract bool EnAPI_Graph_Select(GraphID graphID);
        public abstract bool EnAPI_Graph_Close(GraphID graphID);

        public abstract string EnAPI_GraphsGetList();

        /// <summary>
        /// The scanner members all work without a scanner handle, so they act on whatever scanner
        /// the backend currently holds.
        /// </summary>
        public abstract bool EnAPI_Scanner_Create(string providerParams, bool blindSearchMode);
        public abstract void EnAPI_Scanner_Destroy();
        public abstract bool EnAPI_Scanner_ScanTransponder(BaseTypes.TransponderInfo tr);
        public abstract string EnAPI_Scanner_GetChannels(int fromIndex);
        public abstract string EnAPI_Scanner_GetDeliverySystemInfo();
        public abstract bool EnAPI_Scanner_DoAbort();
        /// <summary>
        /// Defaults to null, which is what a backend without blind stepping reports. Parameters and
        /// results travel as strings.
        /// </summary>
        public virtual string EnAPI_Scanner_BlindStep(string provParam, string stepParams) { return null; }
        public abstract string EnAPI_Scanner_UpdateChannel(string oldChannel);
        

        public enum ECIMenuCmd
        {
            OpenMenu,
            CloseMenu,
            Answer
        }
        /// <summary>
        /// Defaults to false for every command, slot and answer.
        /// </summary>
        public virtual bool EnAPI_CIMenuCommand(ECIMenuCmd cmd,int slot,int answer_imenu,string answer_string) { return false; }
        
        
        

        /// <summary>
        /// The default returns false and requests nothing.
        /// </summary>
        public virtual bool EnApi_MosaicRequest(int width,int height,int ChannelsCount, string channels) { return false; }
            
        public abstract bool EnAPI_Teletext_SetSettings(bool enableParser, int codepage);
        public abstract string EnAPI_Teletext_GetPage(int page, int subpage);
        public abstract string EnAPI_Teletext_GetPagesAccessMask();
        public abstract string EnAPI_Teletext_GetSubPagesAccessMask(int pagenum);
        public abstract string EnAPI_Teletext_GetState(Int64 numberofupdate);
        
        public abstract string CPP_GetMAC();
        public abstract void CPP_SaveText(string fname, string text, bool isAppnedOrNew);
        public virtual bool Module_ShowDialog(IntPtr wndOr0, EModuleListType type, string id)   { return false; }
        public virtual bool Module_Set(EModuleListType type, string id)                        { return false; }
        /// <summary>
        /// The overloads select a module either by a single id or by a whole list of ModuleInfo.
        /// </summary>
        public virtual bool Module_Set(EModuleListType type, List<ModuleInfo> list)            { return false; }

        /// <summary>
        /// Dialog data travels as strings keyed by dialog and device: Dialogs_Get returns it (null
        /// by default), and Dialogs_Set takes it back.
        /// </summary>
        public virtual string Dialogs_Get(ECPDialogs dialogID, DeviceID devID) { return null; }
        public virtual EDialogResult Dialogs_Set(ECPDialogs dialogID, DeviceID devID, string data) { return EDialogResult.ParamsNotCorrect; }
    }
}
