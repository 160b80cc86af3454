using System;
using System.Collections.Generic;
using System.IO;
using BaseEngine;
using BaseTypes;
using CrossPlatformCpp;
using EngineWrapper.ProgEngine;
using ProvidersEngine.Scheduler;

namespace NetSchedulerService
{
    /// <summary>
    /// The recordings the service has started for scheduler tasks, one graph each.
    /// </summary>
    public class RecordSessionsManager
    {
        class Session
        {
            internal RecordProcessID m_ID;
            internal string m_FileName;
        }

        List<Session> m_Sessions = new List<Session>();

        /// <summary>
        /// Starts every task of the scheduler table that is due now.
        /// </summary>
        internal void StartDueTasks()
        {
            foreach (SchedulerTask task in SchedulerProcessor.GetDueTasks(ChannelTime.UtcNow()))
                StartTask(task);
        }

        /// <summary>
        /// Tunes the task's channel on a new graph and records it until the task's end, with the
        /// task's finish command. A task that cannot be started is marked failed.
        /// </summary>
        void StartTask(SchedulerTask task)
        {
            ServiceTools.Log(String.Format("Task due: channel {0}, {1} UTC, {2}, then {3}",
                task.m_ChannelID.GetAsString(), task.m_UtcStart.ToString(SchedulerProcessor.TimeFormat), task.m_Duration, task.m_FinishCommand));

            GraphID graphID = EngineAndProvidersManager.SetCurrentChannel(new GraphID(0), task.m_ChannelID, ESetChildChannelMode.Normal);
            if (graphID.IsEmpty())
            {
                ServiceTools.Log("Task failed: the channel was not opened");
                SchedulerProcessor.OnTaskFailed(task);
                return;
            }

            string fname = MakeFileName(task);
            // At least one second: a duration of 0 or less would record without end.
            int seconds = Math.Max(1, (int)Math.Ceiling((task.UtcEnd - ChannelTime.UtcNow()).TotalSeconds));
            string answer = EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_Record_ThStart(graphID, fname, false, seconds, (int)task.m_FinishCommand);
            RecordProcessID id;
            if (!RecordProcessID.TryParse(graphID, answer, out id))
            {
                ServiceTools.Log("Task failed: the recording did not start");
                new Graph(graphID).Close();
                SchedulerProcessor.OnTaskFailed(task);
                return;
            }

            lock (m_Sessions)
            {
                m_Sessions.Add(new Session() { m_ID = id, m_FileName = fname });
            }
            SchedulerProcessor.OnRecordStarted(task, id);
            ServiceTools.Log(String.Format("Recording {0} s on graph {1} to {2}", seconds, graphID, fname));
        }

        /// <summary>
        /// The engine has ended a recording: its session is forgotten.
        /// </summary>
        public void OnAfterStopRecord(RecordProcessID id)
        {
            Session session = null;
            lock (m_Sessions)
            {
                session = m_Sessions.Find(s => s.m_ID.Equals(id));
                if (session != null)
                    m_Sessions.Remove(session);
            }
            if (session != null)
                ServiceTools.Log("Recording ended: " + session.m_FileName);
        }

        /// <summary>
        /// Records folder in the data folder, file "caption_yyyy-MM-dd_HH-mm.ts" with the task's UTC
        /// start.
        /// </summary>
        static string MakeFileName(SchedulerTask task)
        {
            string folder = Path.Combine(ServiceTools.GetApplicationDataPath(), "Records");
            Directory.CreateDirectory(folder);

            Channel ch = ChList.ChannelList._m.FindChannel(task.m_ChannelID);
            string name = ch != null && !String.IsNullOrEmpty(ch.m_Caption) ? ch.m_Caption : task.m_ChannelID.GetAsString();
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(folder, name + "_" + task.m_UtcStart.ToString("yyyy-MM-dd_HH-mm") + ".ts");
        }
    }
}
