/*
 * Starts, runs and stops the playback and providers engines inside a service with no user
 * interface, and answers the engines' calls for threads, dialogs, recording events and dynamic
 * URLs. StartMeldaTraEngine preinitializes, then Start builds the platform API, starts the base
 * engine, initializes the providers engine with this object as sync controller, starts devices and
 * subscribes to engine events. StopMeldaTraEngine removes those subscriptions and unloads the
 * channel list and EPG. Work posted through SyncController_BeginInvoke waits in a locked queue
 * until the host calls TryAsycList, which runs one item per call. The static instance and sessions
 * manager are shared with the static SetCurrentChannel and the record-state callback.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BaseEngine;
using BaseTypes;
using CrossPlatformCpp;
using EngineWrapper;
using EngineWrapper.ProgEngine;
using ExchangeHub;
using ExchangeHub.AppUpdate;
using ExchangeHub.Task;
using NetSchedulerService;
using NoPCL;
using NoPCLImp;
using Providers;
using Providers.Devices;
using Providers.OTTBase;
using Providers.Satellite.Objects;
using ProvidersEngine;
using ProvidersEngine.Scheduler;

namespace NetSchedulerService
{
    /// <summary>
    /// Implements ISyncController so engine code can run delegates at once or queued, and
    /// IGetUrlBaseCommandResult so a provider can hand a resolved channel URL back.
    /// </summary>
    class EngineAndProvidersManager : IGetUrlBaseCommandResult, ISyncController
    {
        /// <summary>
        /// Set to the running instance in StartMeldaTraEngine and set to null in
        /// StopMeldaTraEngine; the static SetCurrentChannel passes it as the URL result sink, so it
        /// is null there while the engine is stopped.
        /// </summary>
        static EngineAndProvidersManager g_EngineAndProvidersManager = null;
        /// <summary>
        /// FIFO queue filled by SyncController_BeginInvoke; every access locks the list itself, and
        /// TryAsycList takes one item per call.
        /// </summary>
        List<AsyncItem> _AsyncItemList = new List<AsyncItem>();
        /// <summary>
        /// Becomes true only at the end of a Start that ran through, and false at the beginning of
        /// a stop; OnTimer and StopMeldaTraEngine check it.
        /// </summary>
        bool _bIsStarted = false;
        public bool IsStarted { get { return _bIsStarted; } }

        /// <summary>
        /// Static so the record-state callback can reach it; assigned on each start and left set
        /// after stop.
        /// </summary>
        static RecordSessionsManager _RecordSessionsManager;

        /// <summary>
        /// The caller supplies the sessions manager that will receive stop-of-record notices.
        /// Preinitialization runs before Start, and any exception thrown by Start goes straight to
        /// the caller.
        /// </summary>
        internal bool StartMeldaTraEngine(RecordSessionsManager gm)
        {
            ServiceTools.Log("Starting Engine");

            g_EngineAndProvidersManager = this;
            _RecordSessionsManager = gm;
            EnginePreinitialization();
            bool r = Start();

            if (r)
            {
                // GetTotalMemory returns bytes and the right shift by 10 gives kilobytes, e.g.
                // 5,242,880 bytes >> 10 = 5120 Kb.
                ServiceTools.Log(String.Format("Started. {0} Kb net", GC.GetTotalMemory(false) >> 10));
            }

            return r;
        }

        internal bool StopMeldaTraEngine()
        {
            // A repeated call, or a call without a completed start, returns true without touching
            // the engines.
            if (!_bIsStarted)
                return true;

            ServiceTools.Log("StopMeldaTraEngine");
            // Cleared before teardown so OnTimer stops polling tuners while objects are being
            // unloaded.
            _bIsStarted = false;

            try
            {
                // The base engine stops first, then the providers engine; each handler removal
                // below matches an add in Start or EnginePreinitialization, so the next start
                // attaches each handler once again.
                BaseEngine.StaticEngine.Stop();

                global::ProvidersEngine.ProvidersEngineInterface.Done();

                EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.UpdateDynamicUrl_RemoveEvent(OnUpdateDynamicUrlProc);
                EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.RequestDownloadClipInPlaceOfRecord_RemoveEvent(OnRequestDownloadClipInPlaceOfRecord);
                BaseEngineCP.StaticProgEngineEvents.UpdateRecordState_RemoveEvent(FromEngine_Record_UpdateStatus);
                CPC.Helpers.MyFolders.uiGetAppDataFolder -= MyFolders_uiGetAppDataFolder;

                ChList.ChannelList._m.Unload();
                EPG.EpgInstance.MainStorage.Unload();

                g_EngineAndProvidersManager = null;

                // Items still queued are discarded without being run.
                lock (_AsyncItemList)
                {
                    _AsyncItemList.Clear();
                }

                // The collection runs before the memory figure below is read, so that figure
                // excludes what the unloads released.
                GC.Collect();
            }
            catch (Exception e)
            {
                // A failure anywhere in teardown is logged and swallowed, and the method still
                // returns true.
                ServiceTools.Log("Stop engine crash:  " + e.ToString());
            }

            ServiceTools.Log(String.Format("Stoped. {0} Kb net", GC.GetTotalMemory(false) >> 10));
            return true;
        }

        /// <summary>
        /// Called by the host on a timer; only while started does it query tuner state, passing
        /// DeviceID.Empty().
        /// </summary>
        internal void OnTimer()
        {
            if (_bIsStarted)
                StaticDevice.GetTunerState(BaseTypes.DeviceID.Empty());
        }

        /// <summary>
        /// Turns on native logging when a platform API instance already exists, hooks the app-data
        /// folder callback, then asks the platform API to preinitialize the engine with
        /// bNoGraphMode set and the service data path as config path; returns what PreinitIfNeed
        /// returns.
        /// </summary>
        bool EnginePreinitialization()
        {
            ServiceTools.Log("EnginePreinitialization");
            if (EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi != null)
                EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_EnableLog(ServiceTools.GetLogsDirectoryPathAndRemeveOld(""), ServiceTools.IsLogsEnabled() ? 1 : 0);

            BaseEngineCP.EngineInitParams initParams = new BaseEngineCP.EngineInitParams();
            initParams.bNoGraphMode = true;
            // Detached again in StopMeldaTraEngine.
            CPC.Helpers.MyFolders.uiGetAppDataFolder += MyFolders_uiGetAppDataFolder;
            initParams.configPath = ServiceTools.GetApplicationDataPath();
            string error = "";
            return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.PreinitIfNeed(initParams,
                ServiceTools.GetLogsDirectoryPathAndRemeveOld(""),
                ServiceTools.IsLogsEnabled() ? BaseEngineCP.ELogMode.Enabled : BaseEngineCP.ELogMode.Disabled,
                ref error);
        }

        /// <summary>
        /// Ignores the requested folder name and always answers with the service's application data
        /// path.
        /// </summary>
        PclFolder MyFolders_uiGetAppDataFolder(string AppFolderName)
        {
            return new PclFolderImp(ServiceTools.GetApplicationDataPath());
        }

        /// <summary>
        /// Steps run in a fixed order: platform API and engine owner, base engine start, providers
        /// engine and devices, engine event subscriptions, provider settings, then playback
        /// settings and codecs. It returns true whenever it finishes; failures surface only as
        /// exceptions.
        /// </summary>
        bool Start()
        {
            ServiceTools.Log("Strating");
            // Uses the parent culture's name, e.g. a UI culture of de-DE gives de.
            HistoryDownloaderTask.SetLocalization(System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name);
            CPC.Customization.GlobalCPC.IsWinCodecsMode = true;

            DirectEngineApiBackApiOwner backApiOwner = new DirectEngineApiBackApiOwner();
            PclFolder logsFolder = CPC.Helpers.MyFolders.GetLogsPath();
            // Replaces whatever platform API instance existed during preinitialization; a missing
            // logs folder gives an empty log path.
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi = new EnginePlatformApiCPCImp(
                new DirectEngineAPI(backApiOwner, logsFolder == null ? "" : logsFolder.GetPath(), CPC.CpcEnginesOptions.LogEnabled));

            CPC.Engines.CpcEnginesManager.Owner = new CDCPCOwner();
            CPC.Engines.ProgEngineWrapperManager.Init(new MeldaTraEngineWrapperManager());
            EnabledOtherDevicesList.IsNewStoreMode(ServiceTools.GetApplicationDataPathFolder());

            BaseEngine.StaticEngine.Start();
            ServiceTools.Log("after start");

            // Initializes the providers engine with this object as sync controller and then starts
            // the task manager.
            this.ProvidersEngine();
            TvSourcesManager._m.StartDevicesAndUpdateTuners();

            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.UpdateDynamicUrl_AddEvent(OnUpdateDynamicUrlProc);
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi._BackApi.RequestDownloadClipInPlaceOfRecord_AddEvent(OnRequestDownloadClipInPlaceOfRecord);
            BaseEngineCP.StaticProgEngineEvents.UpdateRecordState_AddEvent(FromEngine_Record_UpdateStatus);

            TvSourcesManager._m.StartupInitSettingsAndUpdateProvidersIfNeed_FromStartApplication(new MyDialogOwner());
            global::ProvidersEngine.ProvidersEngineInterface.AfterInitOfUI();

            CPC.CpcEnginesOptions.LoadSettingsIfFirstTime(ServiceTools.UI_ini);
            CPC.Customization.DefaultValuesBackApi._m = new MeldaTraDefaultCustomValues();
            CPC.Engines.EnginesSettings.Load2(CPC.CpcEnginesOptions.Ini, "");
            CPC.Engines.Main.CreatePlaybackWayEngineIfNeedHelper(CPC.Engines.EPlaybackEngineType.MeldaTraEngine);
            CPC.Engines.CPCProgEngine.MeldaTraEngineSettings.ApplySettingsAndCodecs();

            // Reached only when every step above returned without throwing.
            _bIsStarted = true;
            ServiceTools.Log("Started");
            return true;
        }

        void ProvidersEngine()
        {
            // A new channel list, dialogs object and back API are built on every start, and this
            // object is handed in as SyncController.
            global::ProvidersEngine.ProvidersEngineInterface.Init(new global::ProvidersEngine.InitParameters()
            {
                ChannelList = new ChannelListService(),
                DialogsApi = new CServiceDialogsInterface(),
                BackApi = new ServiceBackApiImplementation(this),
                SyncController = this,
                bCommandLinePresent = true,
                m_HistoryFileUri = "http://update.example/history.txt",
                LogsPath = NoPCL.API.Owner.Folder_FromPath(ServiceTools.GetLogsDirectoryPathAndRemeveOld("")),
                ApplicationDataPath = NoPCL.API.Owner.Folder_FromPath(ServiceTools.GetApplicationDataPath()),
                ApplicationRootPath = NoPCL.API.Owner.Folder_FromPath(ServiceTools.GetMyRootPath()),
                ApplicationName = "ProgScheduler",
                ApplicationVersion = "1.0",
                bIsProVersion = true,
                LastVersionOnSiteCfgPrefix = "service"
            }, null);

            // The task manager is started with default start parameters only after the providers
            // engine has been initialized.
            TaskManagerStartParams startParams = new TaskManagerStartParams();
            TaskManager._m.Start(startParams);
        }

        /// <summary>
        /// Engine owner for a process without windows: a few members do real work, such as creating
        /// the MeldaTra playback engine, passing thread requests to the sync controller and
        /// supplying fixed defaults; the rest ignore their input or return fixed values.
        /// </summary>
        class CDCPCOwner : CPC.Engines.ICpcEnginesManagerOwner, MeldaTraCommon.EngineFunctions.IChannelInformationFromStreamOwner
        {
            public CPC.Engines.EnginesSettings.EAc3PlaybackWay GetDefaultAc3Way()
            {
                return CPC.Engines.EnginesSettings.EAc3PlaybackWay.AsUsual;
            }

            public bool IsAc3PossibleForProgEngine()
            {
                return true;
            }

            /// <summary>
            /// Only the MeldaTraEngine type creates an engine, and a failed construction returns
            /// null. Inside that branch, the Chromecast flag passed is always false.
            /// </summary>
            public BaseEngineCP.IBaseEngine Engines_CreatePlaybackEngine(BaseEngine.GraphID graphID, CPC.Engines.EPlaybackEngineType way, ref string error)
            {
                CPC.Engines.Log.WriteLine("CreatePlaybackEngine " + way.ToString());
                // Reset on every creation request, whatever engine type is asked for.
                CPC.Engines.PlaybackEnginesManager._bBackAfterExternalPlayer = false;
                if (way == CPC.Engines.EPlaybackEngineType.MeldaTraEngine)
                {
                    bool isOk;
                    var eng = new CPC.Engines.CPCProgEngine.MeldaTraEngineCPC(graphID, out isOk,
                        ref error,
                        way == CPC.Engines.EPlaybackEngineType.ChromecastPlus, 
                        EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi
                        );
                    if (!isOk)
                        return null;
                    return eng;
                }

                return null;
            }

            /// <summary>
            /// This one waits on the synchronous invoke; both async variants below post through
            /// BeginInvoke, so with this manager as controller they run later from TryAsycList.
            /// </summary>
            public void Threads_UIRun(SimpleEventHandler action)
            {
                PEMain.st.InitParameters.SyncController.SyncController_Invoke(action, null);
            }

            public void Threads_AsyncUIRun(SimpleEventHandler action)
            {
                PEMain.st.InitParameters.SyncController.SyncController_BeginInvoke(action, null);
            }

            public void Threads_AlwaysAsyncUIRun(SimpleEventHandler action)
            {
                PEMain.st.InitParameters.SyncController.SyncController_BeginInvoke(action, null);
            }

            public bool Threads_IsAppNotStoped()
            {
                Console.WriteLine("Threads_IsAppNotStoped not impl!");
                return true;
            }

            public void IAppMainWindow_SetAppCaption(Channel ch, string fname)
            {
                Console.WriteLine("IAppMainWindow_SetAppCaption not impl!");
            }

            public bool CheckAndShowLimitMessage()
            {
                return true;
            }

            public void Dlg_OnRecordErrorMessag(BaseEngine.ERecordResult rr, string fname)
            {
                Console.WriteLine("Dlg_OnRecordErrorMessag not impl!");
            }

            public void Dlg_SpeedResult(int frames, int durationMS, int scale100ms)
            {
                Console.WriteLine("Dlg_SpeedResult not impl!");
            }

            public void Dlg_ImpossibleInRecord()
            {
                Console.WriteLine("Dlg_ImpossibleInRecord not impl!");
            }

            public void Dlg_ErrorText(string error)
            {
                Console.WriteLine("Dlg_ErrorText not impl!");
            }

            public void Dlg_NoSource()
            {
                Console.WriteLine("Dlg_NoSource not impl!");
            }

            public void Dlg_PlaybackError(string fname)
            {
                Console.WriteLine("Dlg_PlaybackError not impl!");
            }

            public void Dlg_NotSupportError(bool ac3, string typeOrNull)
            {
                Console.WriteLine("Dlg_NotSupportErrorlayerForProgEngineManager not impl!");
            }

            public void Dlg_OnReminder(SReminderParams p)
            {
                Console.WriteLine("Dlg_OnReminder not impl!");
            }

            public bool GetUIChListStateIsAllChannels()
            {
                Console.WriteLine("GetUIChListStateIsAllChannels not impl!");
                return false;
            }

            public bool GetIsChannelsHistory()
            {
                return false;
            }

            public bool Engines_IsChromecastEnabled()
            {
                return false;
            }

            public int GetCodecsPossible()
            {
                return 0;
            }

            public string LocGetString(string s)
            {
                Console.WriteLine("LocGetString not impl!");
                return "";
            }

            public bool IsUseGlobalVolume()
            {
                return false;
            }

            public int GetDefaultVolume()
            {
                return 100; // full
            }

            public LanguageID GetLocDefaultLanguageID()
            {
                Console.WriteLine("GetLocDefaultLanguageID not impl!");
                return LanguageID.Default();
            }

            public ChList.Node FindNodeInTrees(Channel ch)
            {
                Console.WriteLine("FindNodeInTrees not impl!");
                return null;
            }

            public void CloseApp()
            {
                Console.WriteLine("CloseApp not impl!");
            }

            public void Sleep()
            {
                Console.WriteLine("Sleep not impl!");
            }

            /// <summary>
            /// Returns itself because this class also implements
            /// IChannelInformationFromStreamOwner, whose four members at the end ignore their
            /// input.
            /// </summary>
            public MeldaTraCommon.EngineFunctions.IChannelInformationFromStreamOwner GetIChannelInformationFromStreamOwner()
            {
                return this;
            }

            public void SendRemoteControlKey(string key)
            {
                Console.WriteLine("SendRemoteControlKey not impl!");
            }

            public void System_TryRunAceStreamEngine()
            {
                Console.WriteLine("System_TryRunAceStreamEngine not impl!");
            }

            public IntPtr GetMainWinHandleForEngineStart()
            {
                Console.WriteLine("GetMainWinHandleForEngineStart not impl!");
                return IntPtr.Zero;
            }

            /// <summary>
            /// A new player object is built per call; the graph and platform API arguments are not
            /// used.
            /// </summary>
            public BaseEngineCP.IUIPlayerForProgEngineManager CreatePlayerForProgEngineManager(ProgDvbGraph en, BaseEngineCP.IEnginePlatformApi api)
            {
                return new MeldaTraUIPlayerForProgEngineManager();
            }

            public void IChannelInformationFromStreamOwner_UpdateChannelParameters(
                BaseEngine.GraphID gr, Channel channel)
            {
            }

            public void IChannelInformationFromStreamOwner_UpdateAppCaptionIfSameGraph(
                BaseEngine.GraphID gr, Channel channel)
            {
            }

            public void IChannelInformationFromStreamOwner_ShowDialog(Channel channel)
            {
            }

            public void IChannelInformationFromStreamOwner_UploadClipIfNeed(Channel channel)
            {
            }
        }

        /// <summary>
        /// Player object with no video output: only Engine_Pause reaches the platform API, and
        /// every other call is ignored.
        /// </summary>
        public class MeldaTraUIPlayerForProgEngineManager : BaseEngineCP.IUIPlayerForProgEngineManager
        {
            public bool IsPipSupported()
            {
                return true;
            }

            public void BeforeSetChannel(EChannelPlaybackModeTag mode, int setChannelID, Channel ch)
            {
            }

            public void PlayUrl(int setChannelID, string url, bool froceStop)
            {
            }

            public void SetSurface(BaseEngineCP.MySurfaceWrapper s, string debug)
            {
            }

            public void OnStopChannel()
            {
            }

            public bool Engine_Pause(BaseEngine.GraphID id)
            {
                // Pauses through the platform API's OS wrapper and returns its result.
                return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_Graph_Pause(id);
            }

            public void Engine_StopBeforUseTimeShift()
            {
            }

            public void SetVideoPanelInterface(BaseEngineCP.IVideoPanelOfPlayer ipi)
            {
            }

            public void ChangePlaybackMode(int setChID, EChannelPlaybackModeTag mode)
            {
            }

            public void SetVolume(float volumeLog, float volumeLine)
            {
            }

            public BaseEngineCP.IEqualizerImplementation Engine_GetEqualizer(bool force, out bool isPossibleNow, BaseEngineCP.IEqualizerImplementation engineApi)
            {
                // Reports that no equalizer is available rather than throwing.
                isPossibleNow = false;
                return null;
            }
        }

        /// <summary>
        /// Fixed defaults: every video playback way is MediaCodec, H.264 deinterlacing is yadif and
        /// credits are empty; Start installs this object before EnginesSettings.Load2 runs.
        /// </summary>
        public class MeldaTraDefaultCustomValues : CPC.Customization.DefaultValuesBackApi
        {
            public override CPC.Engines.EnginesSettings.EVodPlaybackWay GetDefault_PlaybackWay_VOD()
            {
                return CPC.Engines.EnginesSettings.EVodPlaybackWay.MediaCodec;
            }

            public override CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H264Low()
            {
                return CPC.Engines.ProgEngine.PlaybackWay.EWay.MediaCodec;
            }

            public override CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H264HiRes()
            {
                return CPC.Engines.ProgEngine.PlaybackWay.EWay.MediaCodec;
            }

            public override CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_Mpeg2()
            {
                return CPC.Engines.ProgEngine.PlaybackWay.EWay.MediaCodec;
            }

            public override CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H265()
            {
                return CPC.Engines.ProgEngine.PlaybackWay.EWay.MediaCodec;
            }

            public override bool GetDefault_SavePictureFromPrevChannel()
            {
                return false;
            }

            public override CPC.Engines.EnginesSettings.EDeinterlaceMode GetDefault_H264DeinterlaceMode()
            {
                return CPC.Engines.EnginesSettings.EDeinterlaceMode.yadif;
            }

            public override string GetCredits()
            {
                return "";
            }

            /// <summary>
            /// The new-version notice is ignored.
            /// </summary>
            public override void PopupDialogs_PopupNewVersionNotificator2_Do(VersionParams vp)
            {
            }

        }

        /// <summary>
        /// Queues the call for TryAsycList instead of running it; a null delegate is logged and
        /// dropped. Items run in the order they were added.
        /// </summary>
        public void SyncController_BeginInvoke(Delegate method, object[] args)
        {
            if (method == null)
            {
                ServiceTools.Log("BeginInvoke. method=0");
                return;
            }

            lock (_AsyncItemList)
            {
                // The argument array is kept as given and passed to DynamicInvoke when the item
                // runs.
                _AsyncItemList.Add(new AsyncItem(method, args));
            }
        }

        /// <summary>
        /// Runs the delegate at once on the calling thread; DynamicInvoke wraps any exception from
        /// the target in TargetInvocationException, which reaches the caller.
        /// </summary>
        public void SyncController_Invoke(Delegate method, object[] args)
        {
            if (method == null)
            {
                ServiceTools.Log("Invoke. method=0");
                return;
            }

            ServiceTools.Log("Invoke");
            method.DynamicInvoke(args);
        }

        /// <summary>
        /// Does not run the delegate; it logs an error and returns null.
        /// </summary>
        public Object SyncController_Invoke2(Delegate method, object[] args)
        {
            ServiceTools.Log("Error! SyncController_Invoke2");
            return null;
        }
        /// <summary>
        /// One queued call: the delegate and its arguments, held until TryAsycList runs them.
        /// </summary>
        class AsyncItem
        {
            internal Delegate Method;
            internal Object[] Args;
            internal AsyncItem(Delegate method, object[] args)
            {
                Method = method;
                Args = args;
            }

            internal void Do()
            {
                ServiceTools.Log("BeginInvoke");
                Method.DynamicInvoke(Args);
            }
        }

        /// <summary>
        /// Returns a new Graph wrapper around the given id on every call instead of looking one up,
        /// so two calls for the same id give two distinct objects.
        /// </summary>
        class MeldaTraEngineWrapperManager : CPC.Engines.ProgEngineWrapperManager
        {
            public override BaseEngine.Graph FindGraphByID(BaseEngine.GraphID graphID)
            {
                return new BaseEngine.Graph(graphID);
            }

        }


        /// <summary>
        /// Only engine-stopped and finished updates act; both notify the sessions manager, then the
        /// scheduler. Only an engine stop also closes the graph once nothing in it records and,
        /// when no recording remains anywhere, runs a PowerOff, StandBy or Hibernate finish
        /// command. Example: two graphs record and one stops with PowerOff; its graph closes, but
        /// IsAnyRecording is still true, so no power command runs.
        /// </summary>
        void FromEngine_Record_UpdateStatus(RecordProcessID id, BaseEngineCP.ERecordUpdateType updateType, string fname, BaseEngineCP.ESchedulerCommand finishComand)
        {
            if (updateType != BaseEngineCP.ERecordUpdateType.RecordStopedFromEngine && updateType != BaseEngineCP.ERecordUpdateType.Finished)
                return;

            ServiceTools.Log("CGraphManager::FromEngine_Record_UpdateStatus- Complited");
            _RecordSessionsManager.OnAfterStopRecord(id);
            SchedulerProcessor.AfterStopRecord(id, null);
            
            if (updateType == BaseEngineCP.ERecordUpdateType.RecordStopedFromEngine)
            {
                Graph gr = EngineWrapper.ProgEngineWrapper.Owner.FindGraphByID(id.GetGraphID());
                // IsAnyRecordingInGraph returns null when nothing in this graph is still
                // recording.
                if (gr != null && gr.IsAnyRecordingInGraph() == null)
                {
                    gr.Close();
                    if (!RecordProcessID.IsAnyRecording())
                    {
                        // Any other finish command is ignored.
                        switch (finishComand)
                        {
                            case BaseEngineCP.ESchedulerCommand.PowerOff:
                            case BaseEngineCP.ESchedulerCommand.StandBy:
                            case BaseEngineCP.ESchedulerCommand.Hibernate:
                                ServiceSchedulerManager.DoSystemCommands(finishComand);
                                break;
                        }
                        
                    }
                }
            }
            
         }
        void OnRequestDownloadClipInPlaceOfRecord(BaseEngine.GraphID gr, bool closeGraph)
        {
        }

        /// <summary>
        /// Handler registered on the back API in Start. When the channel list holds an entry for
        /// the id, its CloneMe result replaces the passed channel; the provider is asked for a URL
        /// with this object as result sink, and the channel is set at once in Normal mode. A URL
        /// delivered through IGetUrlBaseCommandResult_OnFinish sets it again in
        /// ApplyDynamicUrlValue mode.
        /// </summary>
        void OnUpdateDynamicUrlProc(BaseEngine.GraphID graphID, Channel ch)
        {
            Provider prov = ProvidersManager._m.FindProviderForDeviceID(ch.m_ID.m_DevID);
            // With no provider for the channel's device the request is logged and dropped, and no
            // channel is set.
            if (prov == null)
            {
                ServiceTools.Log("OnUpdateDynamicUrl Error! No provider!");
                return;
            }

            Channel chOld = ChList.ChannelList._m.FindChannel(ch.m_ID);
            if (chOld != null)
                ch = chOld.CloneMe();
            
            List<BaseEngine.ProviderParams> pl = TvSourcesManager._m.FindSameDiseqTreeItems(prov, ch.m_ID, ServiceSchedulerManager.m_bDualTunerMode);

            // The same UTC start time goes into the URL request and the immediate set, and
            // OnFinish reads it back through prms.UtcStartTime.
            DateTime utcStartTime = ChannelTime.GetTimeForOtt();
            prov.UpdateDynamicUrlBeforeOpenChannel(
                new GetUrlBaseParams(graphID, ch, chOld, utcStartTime, 0), this, true);
            CPC.Engines.Main.Engines.Current.Engine_SetChannel(graphID, ch, pl, utcStartTime, BaseEngine.ESetChildChannelMode.Normal, EChannelPlaybackModeTag.None);
        }

        /// <summary>
        /// A null or empty URL leaves the channel as it was. Otherwise the URL is written into the
        /// request's channel copy and the channel is set again in ApplyDynamicUrlValue mode on the
        /// request's graph and start time.
        /// </summary>
        public void IGetUrlBaseCommandResult_OnFinish(Provider prov, GetUrlBaseParams prms, string url)
        {
            if (String.IsNullOrEmpty(url))
                return;

            prms.CopyOfChannel.m_Url = url;
            List<BaseEngine.ProviderParams> pl = TvSourcesManager._m.FindSameDiseqTreeItems(prov, prms.CopyOfChannel.m_ID, ServiceSchedulerManager.m_bDualTunerMode);
            CPC.Engines.Main.Engines.Current.Engine_SetChannel(prms.GraphID, prms.CopyOfChannel, pl, prms.UtcStartTime, BaseEngine.ESetChildChannelMode.ApplyDynamicUrlValue, EChannelPlaybackModeTag.None);
        }

        /// <summary>
        /// Runs the oldest queued item, if any, while holding the list lock, and returns whether
        /// one was there. C# locks are reentrant, so an item may post further items from this same
        /// thread, while other threads that post wait until it returns. An item that throws is
        /// logged and still removed.
        /// </summary>
        internal bool TryAsycList()
        {
            bool retVal = false;
            lock (_AsyncItemList)
            {
                if (_AsyncItemList.Count > 0)
                {
                    retVal = true;
                    try
                    {
                        _AsyncItemList[0].Do();
                    }
                    catch (Exception e)
                    {
                        ServiceTools.Log("SyncCall crash: " + e.ToString());
                    }
                    // Guards the removal because the item itself may have emptied the list, for
                    // example by calling StopMeldaTraEngine, which clears it.
                    if (_AsyncItemList.Count > 0)
                        _AsyncItemList.RemoveAt(0);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Static entry for switching a graph to a channel by id. An unknown id is logged and still
        /// passed on: the provider stays null, the provider list is empty and
        /// CopyOfChannelWithUnpackedUrl2 receives a null channel. With a provider, a URL request
        /// goes out with g_EngineAndProvidersManager as result sink and DateTime.MinValue as start
        /// time; the method returns the graph id that Engine_SetChannel returns.
        /// </summary>
        internal static BaseEngine.GraphID SetCurrentChannel(BaseEngine.GraphID graphID, ChannelID channelID, BaseEngine.ESetChildChannelMode mode)
        {

            Channel ch = ChList.ChannelList._m.FindChannel(channelID);
            List<ProviderParams> pl = new List<ProviderParams>();
            Provider prov = null;
            if (ch != null)
            {
                prov = TvSourcesManager._m.FlexyFindProviderForChannelID(ch.m_ID, ch.m_TunerType, Providers.TvSourceItem.EObjectFindMode.Full2);
                pl = TvSourcesManager._m.FindSameDiseqTreeItems(prov, ch.m_ID, ServiceSchedulerManager.m_bDualTunerMode);
                // A null provider list is logged as 0 providers.
                ServiceTools.Log(String.Format("Set channel {0}. {1} prividers", ch.m_Caption, (pl == null) ? 0 : pl.Count));
            }
            else
            {
                ServiceTools.Log("Channel not found!");
            }

            Channel packedChannel = Tools.PackedUrlInfo.CopyOfChannelWithUnpackedUrl2(ch, pl);
            if (prov != null)
                prov.UpdateDynamicUrlBeforeOpenChannel(
                    new GetUrlBaseParams(graphID, packedChannel, ch, DateTime.MinValue, 0),
                    g_EngineAndProvidersManager, false);
            
            var rGraphID = CPC.Engines.Main.Engines.Current.Engine_SetChannel(graphID, packedChannel, pl, DateTime.MinValue, mode, EChannelPlaybackModeTag.None);
            // Channel time is reset with DateTime.MinValue after every switch, whether or not the
            // channel was found.
            ChannelTime.OnChangeChannel(DateTime.MinValue);
            return rGraphID;
        }
    }
}
