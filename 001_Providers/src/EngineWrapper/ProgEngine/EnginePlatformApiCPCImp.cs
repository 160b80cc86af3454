using System;
using System.Collections.Generic;
using BaseEngineCP;

namespace EngineWrapper.ProgEngine
{
    public class EnginePlatformApiCPCImp
    {
        public static EnginePlatformApiCPCImp g_DefaultEnginePlatformApi;
        public EnginePlatformApiCPCImp(IEnginePlatformApi osWrapper) { }
        public IEnginePlatformApi OsWrapper;
        public EngineBackApi _BackApi;
        public EngineScannerApi _ScannerAPI;
        public bool PreinitIfNeed(EngineInitParams initParams, string logPath, ELogMode logMode, ref string error) { throw new NotImplementedException(); }
    }
}
