using System;
using System.Collections.Generic;

namespace NetSchedulerService
{
    public static class ServiceSchedulerManager
    {
        public static bool m_bDualTunerMode;
        public static void DoSystemCommands(BaseEngineCP.ESchedulerCommand cmd) { throw new NotImplementedException(); }
    }
}
