using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BaseEngine;
using BaseEngineCP;
using BaseTypes;
using NoPCL;

namespace ProvidersEngine.Scheduler
{
    public enum ETaskState
    {
        Waiting,
        Done,
        Failed
    }

    /// <summary>
    /// One task of the scheduler table: record a channel from a UTC start for a duration, then
    /// run the finish command.
    /// </summary>
    public class SchedulerTask
    {
        public ChannelID m_ChannelID;
        public DateTime m_UtcStart;
        public TimeSpan m_Duration;
        public ESchedulerCommand m_FinishCommand;
        public ETaskState m_State;

        internal int m_LineIndex;
        internal bool m_bRecording;
        internal RecordProcessID m_RecordID;

        public DateTime UtcEnd { get { return m_UtcStart + m_Duration; } }
    }

    /// <summary>
    /// Holds the scheduler table, the text file Scheduler.txt in the data folder: one task per
    /// line, "channel ID ; UTC start ; duration ; finish command ; state". Lines starting with '#',
    /// blank lines and lines that do not parse are kept as they are; a task's state is written
    /// back into its own line.
    /// </summary>
    public static class SchedulerProcessor
    {
        public const string FileName = "Scheduler.txt";
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        const char Separator = ';';

        static readonly string[] Header = new string[] {
            "# Scheduler table: one task per line, fields separated by ';'.",
            "# channel ID ; start (UTC, " + TimeFormat + ") ; duration (hh:mm:ss) ; finish command (None, PowerOff, StandBy, Hibernate) ; state (Waiting, Done, Failed)",
        };

        static object m_Lock = new object();
        static PclFile m_File;
        static List<string> m_Lines = new List<string>();
        static List<SchedulerTask> m_Tasks = new List<SchedulerTask>();

        /// <summary>
        /// Reads the table from the folder; a missing table is created holding only the header.
        /// </summary>
        public static void Load(PclFolder folder)
        {
            lock (m_Lock)
            {
                m_File = folder.OpenFileInfo(FileName);
                m_Lines.Clear();
                m_Tasks.Clear();
                if (!m_File.IsExists())
                    m_File.WriteAllLinesDef(Header);

                using (StreamReader r = new StreamReader(m_File.OpenExistsStreamForRead()))
                {
                    string line;
                    while ((line = r.ReadLine()) != null)
                        m_Lines.Add(line);
                }
                m_File.AfterCloseLastStream();

                for (int ii = 0; ii < m_Lines.Count; ii++)
                {
                    string s = m_Lines[ii].Trim();
                    if (s.Length == 0 || s[0] == '#')
                        continue;
                    SchedulerTask task = ParseTask(s);
                    if (task == null)
                    {
                        PEMain.st.Log(String.Format("Scheduler: line {0} not understood: {1}", ii + 1, s));
                        continue;
                    }
                    task.m_LineIndex = ii;
                    m_Tasks.Add(task);
                }
                PEMain.st.Log(String.Format("Scheduler: {0} tasks in {1}", m_Tasks.Count, m_File.GetPath()));
            }
        }

        public static void Unload()
        {
            lock (m_Lock)
            {
                m_File = null;
                m_Lines.Clear();
                m_Tasks.Clear();
            }
        }

        /// <summary>
        /// Waiting tasks not being recorded whose time span holds utcNow.
        /// </summary>
        public static List<SchedulerTask> GetDueTasks(DateTime utcNow)
        {
            List<SchedulerTask> list = new List<SchedulerTask>();
            lock (m_Lock)
            {
                foreach (SchedulerTask t in m_Tasks)
                    if (t.m_State == ETaskState.Waiting && !t.m_bRecording && t.m_UtcStart <= utcNow && utcNow < t.UtcEnd)
                        list.Add(t);
            }
            return list;
        }

        public static void OnRecordStarted(SchedulerTask task, RecordProcessID id)
        {
            lock (m_Lock)
            {
                task.m_bRecording = true;
                task.m_RecordID = id;
            }
        }

        /// <summary>
        /// A task that could not be started is marked failed so that it is not tried again.
        /// </summary>
        public static void OnTaskFailed(SchedulerTask task)
        {
            SetState(task, ETaskState.Failed);
        }

        /// <summary>
        /// Marks done the task whose recording this was; param is not used. A recording the
        /// scheduler did not start is ignored.
        /// </summary>
        public static void AfterStopRecord(RecordProcessID id, object param)
        {
            SchedulerTask task = null;
            lock (m_Lock)
            {
                foreach (SchedulerTask t in m_Tasks)
                    if (t.m_bRecording && t.m_RecordID.Equals(id))
                        task = t;
                if (task == null)
                    return;
                task.m_bRecording = false;
            }
            SetState(task, ETaskState.Done);
        }

        static void SetState(SchedulerTask task, ETaskState state)
        {
            lock (m_Lock)
            {
                task.m_State = state;
                if (m_File == null || !m_Tasks.Contains(task))
                    return;
                m_Lines[task.m_LineIndex] = FormatTask(task);
                m_File.WriteAllLinesDef(m_Lines.ToArray());
            }
            PEMain.st.Log(String.Format("Scheduler: task {0} at {1} {2}", task.m_ChannelID.GetAsString(), task.m_UtcStart.ToString(TimeFormat), state));
        }

        internal static SchedulerTask ParseTask(string line)
        {
            string[] f = line.Split(Separator);
            if (f.Length < 3)
                return null;

            SchedulerTask t = new SchedulerTask();
            if (!ChannelID.IsChannelID(f[0].Trim()))
                return null;
            t.m_ChannelID.PutFromString(f[0].Trim());
            if (!DateTime.TryParseExact(f[1].Trim(), TimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t.m_UtcStart))
                return null;
            if (!TimeSpan.TryParse(f[2].Trim(), CultureInfo.InvariantCulture, out t.m_Duration) || t.m_Duration <= TimeSpan.Zero)
                return null;

            string cmd = f.Length > 3 ? f[3].Trim() : "";
            if (cmd.Length > 0 && !Enum.TryParse(cmd, true, out t.m_FinishCommand))
                return null;

            string state = f.Length > 4 ? f[4].Trim() : "";
            if (state.Length > 0 && !Enum.TryParse(state, true, out t.m_State))
                return null;
            return t;
        }

        internal static string FormatTask(SchedulerTask t)
        {
            return String.Join(" " + Separator + " ", new string[] {
                t.m_ChannelID.GetAsString(),
                t.m_UtcStart.ToString(TimeFormat, CultureInfo.InvariantCulture),
                t.m_Duration.ToString("c"),
                t.m_FinishCommand.ToString(),
                t.m_State.ToString() });
        }
    }
}
