using System;
using System.IO;
using NoPCL;
using NoPCLImp;

namespace NetSchedulerService
{
    /// <summary>
    /// Folders, settings and log of the service. Everything it keeps (channel list, scheduler
    /// table, Service.ini, Logs) lies in the data folder that Init is given.
    /// </summary>
    public static class ServiceTools
    {
        public const string DataFolderVariable = "NETSCHEDULER_DATA";
        public const string DataFolderArgument = "--data";
        public const string SettingsSection = "Service";
        const int LogDaysToKeep = 7;

        public static Tools.NetIniFile UI_ini;

        static string m_DataPath;
        static bool m_bOldLogsRemoved;
        static object m_LogLock = new object();

        /// <summary>
        /// The data folder: "--data folder" among the arguments, else the
        /// NETSCHEDULER_DATA variable, else NetSchedulerService in the user's local data folder.
        /// </summary>
        internal static string ChooseDataPath(string[] args)
        {
            for (int ii = 0; args != null && ii < args.Length; ii++)
            {
                if (args[ii] == DataFolderArgument && ii + 1 < args.Length)
                    return args[ii + 1];
            }

            string s = Environment.GetEnvironmentVariable(DataFolderVariable);
            if (!String.IsNullOrEmpty(s))
                return s;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NetSchedulerService");
        }

        /// <summary>
        /// Creates the data folder if needed and opens its Service.ini.
        /// </summary>
        internal static void Init(string dataPath)
        {
            m_DataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(m_DataPath);
            m_bOldLogsRemoved = false;
            UI_ini = new Tools.NetIniFile(GetApplicationDataPathFolder().OpenFileInfo("Service.ini"));
        }

        /// <summary>
        /// Writes a time-stamped line to the console and, while logs are enabled, to the day's
        /// Service_yyyy-MM-dd.log in the logs folder.
        /// </summary>
        public static void Log(string s)
        {
            DateTime now = DateTime.Now;
            string line = now.ToString("HH:mm:ss.fff ") + s;
            lock (m_LogLock)
            {
                Console.WriteLine(line);
                if (m_DataPath == null || !IsLogsEnabled())
                    return;
                try
                {
                    string fname = Path.Combine(GetLogsDirectoryPathAndRemeveOld(""), "Service_" + now.ToString("yyyy-MM-dd") + ".log");
                    File.AppendAllText(fname, line + Environment.NewLine);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Log file error: " + e.Message);
                }
            }
        }

        public static PclFolder GetApplicationDataPathFolder()
        {
            return new PclFolderImp(GetApplicationDataPath());
        }

        public static string GetApplicationDataPath()
        {
            return m_DataPath;
        }

        /// <summary>
        /// The logs folder (a sub-folder s of it when s is not empty), created if missing. Log
        /// files older than LogDaysToKeep days are deleted on the first call after Init.
        /// </summary>
        public static string GetLogsDirectoryPathAndRemeveOld(string s)
        {
            string path = Path.Combine(m_DataPath, "Logs");
            if (!String.IsNullOrEmpty(s))
                path = Path.Combine(path, s);
            Directory.CreateDirectory(path);

            if (!m_bOldLogsRemoved)
            {
                m_bOldLogsRemoved = true;
                DateTime limit = DateTime.Now.AddDays(-LogDaysToKeep);
                foreach (string fname in Directory.GetFiles(path, "*.log"))
                {
                    try
                    {
                        if (File.GetLastWriteTime(fname) < limit)
                            File.Delete(fname);
                    }
                    catch { }
                }
            }
            return path;
        }

        public static bool IsLogsEnabled()
        {
            return UI_ini == null || UI_ini.ReadBool(SettingsSection, "LogsEnabled", true);
        }

        public static string GetMyRootPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
