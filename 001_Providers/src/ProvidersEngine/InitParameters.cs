using System;
using System.Collections.Generic;
using ChList;
using NoPCL;

namespace ProvidersEngine
{
    public class InitParameters
    {
        public InitParameters() { }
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
