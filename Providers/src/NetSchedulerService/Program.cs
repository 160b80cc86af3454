using System;
using System.ServiceProcess;
using System.Threading;

namespace NetSchedulerService
{
    static class Program
    {
        /// <summary>
        /// Runs the service; "--data folder" names its data folder (see ServiceTools.ChooseDataPath).
        /// </summary>
        static void Main(string[] args)
        {
            ServiceBase.Run(new SchedulerService(args));
        }
    }

    /// <summary>
    /// The scheduler service. Its start hands a RecordSessionsManager to the engine manager; its
    /// timer polls the tuner, runs the calls queued for the main thread and starts the tasks that
    /// fall due.
    /// </summary>
    class SchedulerService : ServiceBase
    {
        public const int TimerPeriodMS = 1000;

        string[] m_MainArgs;
        EngineAndProvidersManager m_Manager;
        RecordSessionsManager m_RecordSessionsManager;
        Timer m_Timer;
        object m_TimerLock = new object();

        internal SchedulerService(string[] mainArgs)
        {
            ServiceName = "NetSchedulerService";
            m_MainArgs = mainArgs;
        }

        /// <summary>
        /// Arguments given at the service's start come first, else those of the command line.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                StartService(ServiceTools.ChooseDataPath(args != null && args.Length > 0 ? args : m_MainArgs));
            }
            catch (Exception e)
            {
                ServiceTools.Log("Start error: " + e);
                throw;
            }
        }

        protected override void OnStop()
        {
            StopService();
        }

        internal void StartService(string dataPath)
        {
            ServiceTools.Init(dataPath);
            ServiceTools.Log("Data folder: " + ServiceTools.GetApplicationDataPath());
            ServiceSchedulerManager.LoadSettings();

            // Guide events from the stream go to the main EPG storage.
            BaseEngineCP.StaticProgEngineEvents.OnAddNewEvent = EPG.EpgInstance.MainStorage.AddNewEventFromEngine;

            m_RecordSessionsManager = new RecordSessionsManager();
            m_Manager = new EngineAndProvidersManager();
            m_Manager.StartMeldaTraEngine(m_RecordSessionsManager);

            m_Timer = new Timer(OnTimer, null, TimerPeriodMS, TimerPeriodMS);
        }

        void OnTimer(object state)
        {
            DoTimer();
        }

        /// <summary>
        /// One tick: an error is logged and the service goes on.
        /// </summary>
        internal void DoTimer()
        {
            lock (m_TimerLock)
            {
                if (m_Manager == null)
                    return;
                try
                {
                    m_Manager.OnTimer();
                    while (m_Manager.TryAsycList())
                    {
                    }
                    m_RecordSessionsManager.StartDueTasks();
                }
                catch (Exception e)
                {
                    ServiceTools.Log("Timer error: " + e);
                }
            }
        }

        /// <summary>
        /// Stops the timer first; a tick that is running ends before the engine stops.
        /// </summary>
        internal void StopService()
        {
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }

            lock (m_TimerLock)
            {
                if (m_Manager == null)
                    return;
                m_Manager.StopMeldaTraEngine();
                BaseEngineCP.StaticProgEngineEvents.OnAddNewEvent = null;
                m_Manager = null;
                m_RecordSessionsManager = null;
            }
        }
    }
}
