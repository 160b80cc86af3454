using System;
using System.Collections.Generic;
using CPC.Engines;
using NoPCL;

namespace NetSchedulerService
{
    public static class ServiceTools
    {
        public static Tools.NetIniFile UI_ini;
        public static void Log(string s) { throw new NotImplementedException(); }
        public static PclFolder GetApplicationDataPathFolder() { throw new NotImplementedException(); }
        public static string GetApplicationDataPath() { throw new NotImplementedException(); }
        public static string GetLogsDirectoryPathAndRemeveOld(string s) { throw new NotImplementedException(); }
        public static bool IsLogsEnabled() { throw new NotImplementedException(); }
        public static string GetMyRootPath() { throw new NotImplementedException(); }
    }
}
