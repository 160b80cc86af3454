// Stand-in for the operating system's power commands (shut down, stand-by, hibernate) that the
// scheduler service runs when a recording's finish command says so. Nothing is carried out: each
// request is written to the console and, when LogFolder is set, appended to PowerRequests.log there.
using System;
using System.IO;

namespace Power
{
    public static class SystemPower
    {
        public const string LogFileName = "PowerRequests.log";

        /// <summary>
        /// Folder of PowerRequests.log; null logs to the console only.
        /// </summary>
        public static string LogFolder;

        public static void PowerOff()
        {
            LogRequest("PowerOff");
        }

        public static void StandBy()
        {
            LogRequest("StandBy");
        }

        public static void Hibernate()
        {
            LogRequest("Hibernate");
        }

        static void LogRequest(string command)
        {
            string line = String.Format("{0:yyyy-MM-dd HH:mm:ss} power request: {1} (stand-in, not carried out)", DateTime.Now, command);
            Console.WriteLine(line);
            if (LogFolder == null)
                return;
            lock (typeof(SystemPower))
            {
                File.AppendAllText(Path.Combine(LogFolder, LogFileName), line + Environment.NewLine);
            }
        }
    }
}
