using BaseEngineCP;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// The host's side of one engine: the engine itself (OsWrapper) and the call-back events its
    /// back-API owner raises. Creating it makes OsWrapper the process-wide engine
    /// (IEnginePlatformApi.g_EnginePlatformApi).
    /// </summary>
    public class EnginePlatformApiCPCImp
    {
        public static EnginePlatformApiCPCImp g_DefaultEnginePlatformApi;

        public IEnginePlatformApi OsWrapper;
        public EngineBackApi _BackApi = new EngineBackApi();
        public EngineScannerApi _ScannerAPI = new EngineScannerApi();

        bool m_bPreinitDone;

        // Pre-init asked for before any engine existed; the next engine created runs it.
        internal static EngineInitParams g_PendingInitParams;
        internal static string g_PendingLogPath;
        internal static ELogMode g_PendingLogMode;

        public EnginePlatformApiCPCImp(IEnginePlatformApi osWrapper)
        {
            OsWrapper = osWrapper;
            IEnginePlatformApi.g_EnginePlatformApi = osWrapper;
            if (g_PendingInitParams != null)
            {
                string error = "";
                Preinit(g_PendingInitParams, g_PendingLogPath, g_PendingLogMode, ref error);
                g_PendingInitParams = null;
            }
        }

        /// <summary>
        /// Runs the engine's pre-init once for this engine; later calls return true.
        /// </summary>
        public bool Preinit(EngineInitParams initParams, string logPath, ELogMode logMode, ref string error)
        {
            if (m_bPreinitDone)
                return true;
            OsWrapper.EnAPI_EnableLog(logPath, logMode == ELogMode.Enabled ? 1 : 0);
            m_bPreinitDone = OsWrapper.EnAPI_Preinit(initParams.bNoGraphMode, initParams.configPath, initParams.bRestartApplication,
                initParams.bEnableCrashReport, initParams.bServiceMode, (int)initParams.CustomMode, initParams.CustomParams);
            if (!m_bPreinitDone)
                error = "Engine pre-initialisation failed";
            return m_bPreinitDone;
        }
    }

    public static class EnginePlatformApiCPCImpPreinit
    {
        /// <summary>
        /// An extension so it also answers on a null platform API: the service pre-initialises
        /// before its Start creates the API. The parameters are then kept, and the engine created
        /// next runs its pre-init with them.
        /// </summary>
        public static bool PreinitIfNeed(this EnginePlatformApiCPCImp api, EngineInitParams initParams, string logPath, ELogMode logMode, ref string error)
        {
            if (api != null)
                return api.Preinit(initParams, logPath, logMode, ref error);
            EnginePlatformApiCPCImp.g_PendingInitParams = initParams;
            EnginePlatformApiCPCImp.g_PendingLogPath = logPath;
            EnginePlatformApiCPCImp.g_PendingLogMode = logMode;
            return true;
        }
    }
}
