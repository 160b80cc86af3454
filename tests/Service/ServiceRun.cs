using System;
using System.IO;
using System.Threading;
using BaseTypes;
using ChList;
using NetSchedulerService;
using NoPCL;

namespace Tests.Service
{
    /// <summary>
    /// The service started as its OnStart starts it, on a fresh data folder holding the channel
    /// list of one DVB-T device (channels One and Two, made with the channel-list code) and the
    /// given scheduler table lines. Dispose stops it and deletes the folder.
    /// </summary>
    sealed class ServiceRun : IDisposable
    {
        public const uint Dev = 0x10;
        public readonly string Data;
        public readonly SchedulerService Service = new SchedulerService(new string[0]);

        public ServiceRun(params string[] schedulerLines)
        {
            Data = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid().ToString("N"));
            string channels = Path.Combine(Data, "Channels");
            Directory.CreateDirectory(channels);
            ImportChannelsParams p = new ImportChannelsParams();
            p.Channels.Add(Ch(1, "One"));
            p.Channels.Add(Ch(2, "Two"));
            new ChannelList(API.Owner.Folder_FromPath(channels)).ImportChannels(p);
            if (schedulerLines.Length > 0)
                File.WriteAllLines(Path.Combine(Data, "Scheduler.txt"), schedulerLines);
            Service.StartService(Data);
        }

        static Channel Ch(ushort sid, string caption)
        {
            Channel ch = new Channel() { m_Caption = caption, m_TunerType = ETunerTypes.DVB_T, m_Frequency = 474000 };
            ch.m_ID.m_DevID = new DeviceID(Dev);
            ch.m_ID.m_TransponderID = 1;
            ch.m_ID.m_SID = sid;
            return ch;
        }

        public static ChannelID ID(ushort sid)
        {
            return Ch(sid, "").m_ID;
        }

        /// <summary>
        /// A table line: the channel of sid, starting now plus startSeconds (whole seconds, so up
        /// to one second earlier), lasting seconds.
        /// </summary>
        public static string Task(ushort sid, int startSeconds, int seconds, string finish)
        {
            return String.Format("{0} ; {1:yyyy-MM-dd HH:mm:ss} ; {2:c} ; {3}", ID(sid).GetAsString(),
                DateTime.UtcNow.AddSeconds(startSeconds), TimeSpan.FromSeconds(seconds), finish);
        }

        public string[] Table()
        {
            return File.ReadAllLines(Path.Combine(Data, "Scheduler.txt"));
        }

        public string Read(string relativePath)
        {
            string path = Path.Combine(Data, relativePath);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public string PowerLog()
        {
            return Read(Path.Combine("Logs", Power.SystemPower.LogFileName));
        }

        public static bool WaitFor(Func<bool> condition)
        {
            for (int ii = 0; ii < 100 && !condition(); ii++)
                Thread.Sleep(100);
            return condition();
        }

        public void Dispose()
        {
            Service.StopService();
            try
            {
                Directory.Delete(Data, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
