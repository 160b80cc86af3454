/*
 * Defines what the engines need from their host: defaults, UI-thread dispatch, dialogs, and
 * factories for engines and players. CpcEnginesManager.Owner holds the implementation; Main,
 * EnginesSettings, MeldaTraEngineSettings and ProgEngineWrapperManager call through it, so it must
 * be set before any of them runs.
 */
using System;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using NoPCL;

namespace CPC.Engines
{
    /// <summary>
    /// The host of the engines (the service's CDCPCOwner): dialogs, UI threads, players and
    /// defaults.
    /// </summary>
    public interface ICpcEnginesManagerOwner
    {
        /// <summary>
        /// Used as the Ac3Way value when the engines' ini lacks the key.
        /// </summary>
        EnginesSettings.EAc3PlaybackWay GetDefaultAc3Way();
        bool IsAc3PossibleForProgEngine();
        /// <summary>
        /// Main calls this with an empty GraphID; a null result means refusal, with the reason left
        /// in error.
        /// </summary>
        IBaseEngine Engines_CreatePlaybackEngine(GraphID graphID, EPlaybackEngineType way, ref string error);
        void Threads_UIRun(SimpleEventHandler action);
        void Threads_AsyncUIRun(SimpleEventHandler action);
        void Threads_AlwaysAsyncUIRun(SimpleEventHandler action);
        bool Threads_IsAppNotStoped();
        void IAppMainWindow_SetAppCaption(Channel ch, string fname);
        bool CheckAndShowLimitMessage();
        void Dlg_OnRecordErrorMessag(ERecordResult rr, string fname);
        void Dlg_SpeedResult(int frames, int durationMS, int scale100ms);
        void Dlg_ImpossibleInRecord();
        void Dlg_ErrorText(string error);
        void Dlg_NoSource();
        void Dlg_PlaybackError(string fname);
        void Dlg_NotSupportError(bool ac3, string typeOrNull);
        void Dlg_OnReminder(ProvidersEngine.Scheduler.SReminderParams p);
        bool GetUIChListStateIsAllChannels();
        bool GetIsChannelsHistory();
        bool Engines_IsChromecastEnabled();
        /// <summary>
        /// Passed as the first argument of EnAPI_SetCodecs, together with the per-video decoder
        /// choices.
        /// </summary>
        int GetCodecsPossible();
        string LocGetString(string s);
        bool IsUseGlobalVolume();
        int GetDefaultVolume();
        LanguageID GetLocDefaultLanguageID();
        ChList.Node FindNodeInTrees(Channel ch);
        void CloseApp();
        void Sleep();
        MeldaTraCommon.EngineFunctions.IChannelInformationFromStreamOwner GetIChannelInformationFromStreamOwner();
        void SendRemoteControlKey(string key);
        void System_TryRunAceStreamEngine();
        IntPtr GetMainWinHandleForEngineStart();
        IUIPlayerForProgEngineManager CreatePlayerForProgEngineManager(EngineWrapper.ProgEngine.ProgDvbGraph en, IEnginePlatformApi api);
    }
}
