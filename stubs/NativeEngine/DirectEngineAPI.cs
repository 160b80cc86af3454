using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    public class DirectEngineAPI : IEnginePlatformApi
    {
        public DirectEngineAPI(IDirectEngineApiBackApiOwner owner, string logsPath, bool logEnabled) { }
        public override bool IsPossible() { throw new NotImplementedException(); }
        public override void EnAPI_EnableLog(string logPath, int loglevel) { throw new NotImplementedException(); }
        public override bool EnAPI_Preinit(bool bNoGraphMode, string configPath, bool bRestartApplication, bool bEnableCrashReport, bool bServiceMode, int customMode, string customParams) { throw new NotImplementedException(); }
        public override bool EnAPI_Start() { throw new NotImplementedException(); }
        public override bool EnAPI_UnregistrationBackApi() { throw new NotImplementedException(); }
        public override void EnAPI_UiCommandResult(int cmd, string s) { throw new NotImplementedException(); }
        public override string GetAboutEngineInfo() { throw new NotImplementedException(); }
        public override void EnAPI_Stop() { throw new NotImplementedException(); }
        public override void EnAPI_Engine_OnAppState(EApplicationState state) { throw new NotImplementedException(); }
        public override void EnAPI_UIThreadCall(int param) { throw new NotImplementedException(); }
        public override void EnAPI_Graph_SetSurfaceOrParentWnd(GraphID id, MySurfaceWrapper v,string debugStr) { throw new NotImplementedException(); }
        public override void EnAPI_Graph_Video_MoveWindow(GraphID id, int x, int y, int w, int h, bool needToForeground) { throw new NotImplementedException(); }
        public override GraphID EnAPI_SetChannel(GraphID graphID, string chParams, string provParams, string extFields, Int64 utcStartTime, ESetChildChannelMode setmode, int forcePlaybackMode, int IDOfSetChannelOperation, out bool isChannelChanged) { throw new NotImplementedException(); }
        public override bool EnAPI_PlaybackFile(string fname, bool isTest) { throw new NotImplementedException(); }
        public override TimeSpan EnAPI_SetTransponder(string trInfo, string provParams, string EpgChannel) { throw new NotImplementedException(); }
        public override bool EnAPI_SetSubtitles(bool en, int pid,bool isTeletext) { throw new NotImplementedException(); }
        public override bool EnAPI_SetAudioPid(GraphID graphID, int type, int pid) { throw new NotImplementedException(); }
        public override String EnAPI_Graph_GetChannel(GraphID graphID) { throw new NotImplementedException(); }
        public override String EnAPI_Graph_GetSubChannels(int graphID) { throw new NotImplementedException(); }
        public override void EnAPI_StopChannel(GraphID graphID) { throw new NotImplementedException(); }
        public override bool EnAPI_Graph_Pause(GraphID graphID) { throw new NotImplementedException(); }
        public override bool EnAPI_Graph_IsPaused(GraphID graphID) { throw new NotImplementedException(); }
        public override string EnAPI_Graph_CreateScreenShot(GraphID graphID, string fname) { throw new NotImplementedException(); }
        public override string EnAPI_GetMemoryReport() { throw new NotImplementedException(); }
        public override string EnAPI_ThGetAllState(ref string criticalMessage) { throw new NotImplementedException(); }
        public override string EnAPI_ThGetState(uint graphOfDevID, EStateMode sm) { throw new NotImplementedException(); }
        public override bool EnAPI_Graph_ChangePosition(GraphID graphID, int deltaSeconds,int generation) { throw new NotImplementedException(); }
        public override void EnAPI_MediaPlayerPlusPlayState(int bufferingOrMinusForPlay) { throw new NotImplementedException(); }
        public override string EnAPI_Record_ThStart(BaseEngine.GraphID graphID, string filename, bool isManual, int durationSecondsOrMinus, int finishAction) { throw new NotImplementedException(); }
        public override void EnAPI_Record_ThStop(GraphID graphID, int recordID) { throw new NotImplementedException(); }
        public override string EnAPI_Record_GetPossibility(GraphID graphID) { throw new NotImplementedException(); }
        public override string EnAPI_Record_GetState(GraphID graphID, int recordID) { throw new NotImplementedException(); }
        public override bool EnAPI_Record_SetClipParameters(RecordProcessID id, string fname, DateTime endTime, int finishaction) { throw new NotImplementedException(); }
        public override void EnAPI_Graph_SetObject(GraphID graphid, EObjectType objectType, IntPtr v) { throw new NotImplementedException(); }
        public override IntPtr EnAPI_Graph_GetObject(GraphID graphid, EObjectType objectType) { throw new NotImplementedException(); }
        public override string EnAPI_Devices_GetList(EModuleListType typeofList) { throw new NotImplementedException(); }
        public override bool EnAPI_Devices_StartDevices(string devices) { throw new NotImplementedException(); }
        public override int EnApi_Device_StaticCheckAttributes(DeviceID dev, BaseEngine.DeviceInfo.EAttributes attr) { throw new NotImplementedException(); }
        public override void EnAPI_SetVolume_loc(int v) { throw new NotImplementedException(); }
        public override string EnAPI_ThMediaProperties(GraphID graphID) { throw new NotImplementedException(); }
        public override void EnAPI_AP_SetSettings(bool enabled, bool equalizerEnabled, int agcPeriudMS, bool agcFirstPeriud) { throw new NotImplementedException(); }
        public override bool EnAPI_AP_Equalizer_SetBands(int master, int b0, int b1, int b2, int b3, int b4, int b5, int b6, int b7, int b8, int b9) { throw new NotImplementedException(); }
        public override EAPState EnAPI_AP_IsPressent() { throw new NotImplementedException(); }
        public override bool EnAPI_AP_Specter_Enable(bool en) { throw new NotImplementedException(); }
        public override string EnAPI_AP_Specter_GetValues(int count, int max) { throw new NotImplementedException(); }
        public override bool EnAPI_SetSettings(string rec, string av, string dvb, string ts, string other, string lng) { throw new NotImplementedException(); }
        public override void EnAPI_SetCodecs(int posibility, string codecs, bool bRemuxForOpenMAX, bool bSavePictureFromPreviousChannel) { throw new NotImplementedException(); }
        public override string EnAPI_EnumCodecs(string type) { throw new NotImplementedException(); }
        public override bool EnAPI_ShowCodecProperties(IntPtr wndHandleOrNull, bool graph, string caption, string id) { throw new NotImplementedException(); }
        public override EEngineCodecsCaps EnAPI_GetEngineCodecsCaps() { throw new NotImplementedException(); }
        public override bool EnAPI_Graph_Select(GraphID graphID) { throw new NotImplementedException(); }
        public override bool EnAPI_Graph_Close(GraphID graphID) { throw new NotImplementedException(); }
        public override string EnAPI_GraphsGetList() { throw new NotImplementedException(); }
        public override bool EnAPI_Scanner_Create(string providerParams, bool blindSearchMode) { throw new NotImplementedException(); }
        public override void EnAPI_Scanner_Destroy() { throw new NotImplementedException(); }
        public override bool EnAPI_Scanner_ScanTransponder(BaseTypes.TransponderInfo tr) { throw new NotImplementedException(); }
        public override string EnAPI_Scanner_GetChannels(int fromIndex) { throw new NotImplementedException(); }
        public override string EnAPI_Scanner_GetDeliverySystemInfo() { throw new NotImplementedException(); }
        public override bool EnAPI_Scanner_DoAbort() { throw new NotImplementedException(); }
        public override string EnAPI_Scanner_UpdateChannel(string oldChannel) { throw new NotImplementedException(); }
        public override bool EnAPI_Teletext_SetSettings(bool enableParser, int codepage) { throw new NotImplementedException(); }
        public override string EnAPI_Teletext_GetPage(int page, int subpage) { throw new NotImplementedException(); }
        public override string EnAPI_Teletext_GetPagesAccessMask() { throw new NotImplementedException(); }
        public override string EnAPI_Teletext_GetSubPagesAccessMask(int pagenum) { throw new NotImplementedException(); }
        public override string EnAPI_Teletext_GetState(Int64 numberofupdate) { throw new NotImplementedException(); }
        public override string CPP_GetMAC() { throw new NotImplementedException(); }
        public override void CPP_SaveText(string fname, string text, bool isAppnedOrNew) { throw new NotImplementedException(); }
    }
}
