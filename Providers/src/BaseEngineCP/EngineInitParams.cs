/*
 * Start-up options for the engine; they match the leading parameters of
 * IEnginePlatformApi.EnAPI_Preinit one for one.
 */
using BaseTypes;
using BaseEngine;

namespace BaseEngineCP
{
    public class EngineInitParams
    {
        public bool bNoGraphMode;
        public string configPath;
        public bool bRestartApplication;
        public bool bEnableCrashReport;
        public bool bServiceMode;
        public ECustomMode CustomMode;
        public string CustomParams;
    }
}
