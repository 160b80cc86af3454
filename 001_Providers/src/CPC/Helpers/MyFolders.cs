using System;
using System.Collections.Generic;
using NoPCL;

namespace CPC.Helpers
{
    public static class MyFolders
    {
        public static event GetAppDataFolderHandler uiGetAppDataFolder;
        public static PclFolder GetLogsPath() { throw new NotImplementedException(); }
    }
}
