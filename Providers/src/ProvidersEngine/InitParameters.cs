using NoPCL;

namespace ProvidersEngine
{
    /// <summary>
    /// What the host hands the providers engine at Init: its channel list, dialogs, back API and
    /// main-thread calls, its folders and who it is.
    /// </summary>
    public class InitParameters
    {
        public ChList.ChannelList ChannelList;
        public IDialogsInterface DialogsApi;
        public IBackApi BackApi;
        public ISyncController SyncController;
        public bool bCommandLinePresent;
        public string m_HistoryFileUri;
        public PclFolder LogsPath;
        public PclFolder ApplicationDataPath;
        public PclFolder ApplicationRootPath;
        public string ApplicationName;
        public string ApplicationVersion;
        public bool bIsProVersion;
        public string LastVersionOnSiteCfgPrefix;
    }
}
