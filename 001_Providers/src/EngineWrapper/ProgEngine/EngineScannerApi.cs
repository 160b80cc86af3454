using System;
using System.Collections.Generic;

namespace EngineWrapper.ProgEngine
{
    public class EngineScannerApi
    {
        public void DoAfterScanTransponder(bool signalLocked) { throw new NotImplementedException(); }
    }
}
