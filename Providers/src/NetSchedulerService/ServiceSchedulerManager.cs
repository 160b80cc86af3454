using BaseEngineCP;

namespace NetSchedulerService
{
    /// <summary>
    /// Scheduler settings of the service and the system commands a finished recording may ask for.
    /// </summary>
    public static class ServiceSchedulerManager
    {
        /// <summary>
        /// Two tuners on one dish: a channel may be opened on either. From Service.ini, [Service]
        /// DualTunerMode.
        /// </summary>
        public static bool m_bDualTunerMode;

        internal static void LoadSettings()
        {
            m_bDualTunerMode = ServiceTools.UI_ini.ReadBool(ServiceTools.SettingsSection, "DualTunerMode", false);
        }

        /// <summary>
        /// Hands power off, stand-by or hibernate to the operating system's power commands.
        /// </summary>
        public static void DoSystemCommands(ESchedulerCommand cmd)
        {
            ServiceTools.Log("DoSystemCommands " + cmd);
            Power.SystemPower.LogFolder = ServiceTools.GetLogsDirectoryPathAndRemeveOld("");
            switch (cmd)
            {
                case ESchedulerCommand.PowerOff:
                    Power.SystemPower.PowerOff();
                    break;
                case ESchedulerCommand.StandBy:
                    Power.SystemPower.StandBy();
                    break;
                case ESchedulerCommand.Hibernate:
                    Power.SystemPower.Hibernate();
                    break;
            }
        }
    }
}
