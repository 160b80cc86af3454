/*
 * Implements the engine manager's owner interface for the program guide, where most callbacks are
 * stubs. They return fixed defaults (null, false, zero, 100, DOUT), do nothing, or write a "not
 * impl" notice to the console. The working members send UI-thread work through the sync controller
 * held in PEMain.st.InitParameters. They also forward string lookups to the shared CPC.Loc.g
 * instance and open localization files from the application's Localization folder. The UI members
 * need PEMain.st and its sync controller to be set up before the engine manager calls them.
 */
using System;
using System.Text;

namespace ProgGuide
{
    public class ProgGuideCPCOwner : CPC.Engines.ICpcEnginesManagerOwner
    {
        /// <summary>
        /// Returns DOUT as the AC3 playback way without consulting any setting.
        /// </summary>
        public CPC.Engines.EnginesSettings.EAc3PlaybackWay GetDefaultAc3Way()
        {
            return CPC.Engines.EnginesSettings.EAc3PlaybackWay.DOUT;
        }
        public bool IsAc3PossibleForProgEngine()
        {
            return true;
        }
        /// <summary>
        /// Returns null and leaves error untouched, so no playback engine is created here.
        /// </summary>
        public BaseEngineCP.IBaseEngine Engines_CreatePlaybackEngine(BaseEngine.GraphID graphID, CPC.Engines.EPlaybackEngineType way, ref string error)
        {
            return null;
        }
        /// <summary>
        /// Goes through the controller's Invoke path, unlike the two async variants below, which
        /// both use BeginInvoke.
        /// </summary>
        public void Threads_UIRun(NoPCL.SimpleEventHandler action)
        {
            PEMain.st.InitParameters.SyncController.SyncController_Invoke(action);
        }
        public void Threads_AsyncUIRun(NoPCL.SimpleEventHandler action)
        {
            PEMain.st.InitParameters.SyncController.SyncController_BeginInvoke(action);
        }
        public void Threads_AlwaysAsyncUIRun(NoPCL.SimpleEventHandler action)
        {
            // Same as Threads_AsyncUIRun: both queue the action through BeginInvoke with no check
            // of the calling thread.
            PEMain.st.InitParameters.SyncController.SyncController_BeginInvoke(action);
        }
        public bool Threads_IsAppNotStoped()
        {
            // Logs the notice and then always reports the app as running.
            Console.WriteLine("Threads_IsAppNotStoped not impl!");
            return true;
        }
        public void IAppMainWindow_SetAppCaption(BaseTypes.Channel ch, string fname)
        {
        }

        public bool CheckAndShowLimitMessage(bool dvbfunction)
        {
            // Returning true lets the check pass whatever dvbfunction is.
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
            Console.WriteLine("CreatePDlg_NotSupportErrorlayerForProgEngineManager not impl!");
        }
        public void Dlg_OnReminder(ProvidersEngine.Scheduler.SReminderParams p)
        {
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
            // Forwards to the static CPC.Loc.g, so lookups use whichever instance is held there.
            return CPC.Loc.g.GetString(s);
        }
        public bool IsUseGlobalVolume()
        {
            return false;
        }
        /// <summary>
        /// Pairs a default volume of 100 with IsUseGlobalVolume returning false.
        /// </summary>
        public int GetDefaultVolume()
        {
            return 100;
        }
        public System.IO.Stream CreateStreamWithLocalizationText(string name)
        {
            // Unlike PLoc, this uses the name as given with no ".txt" added, and looks directly
            // under Localization rather than a ProgDVB subfolder. A missing file yields null, and
            // the caller owns the returned FileStream and must dispose it.
            var path = System.IO.Path.Combine(CPC.Helpers.MyFolders.GetApplicationPath().GetPath(), "Localization", name);
            if (!System.IO.File.Exists(path))
                return null;
            return new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        public BaseTypes.LanguageID GetLocDefaultLanguageID()
        {
            // Returns a default-constructed LanguageID.
            return new BaseTypes.LanguageID();
        }
        public ChList.Node FindNodeInTrees(BaseTypes.Channel ch)
        {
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
        public ProgDvbCommon.EngineFunctions.IChannelInformationFromStreamOwner GetIChannelInformationFromStreamOwner()
        {
            return null;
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
            // IntPtr.Zero means no main window handle is supplied for engine start.
            return IntPtr.Zero;
        }
        public BaseEngineCP.IUIPlayerForProgEngineManager CreatePlayerForProgEngineManager(EngineWrapper.ProgEngine.ProgDvbGraph en, BaseEngineCP.IEnginePlatformApi api)
        {
            // Returns null, so no UI player is given to the engine manager.
            return null;
        }
        public void OnFinishFilePlayback(BaseEngine.GraphID graphID)
        {

        }
    }
}
