using System;
using System.Collections.Generic;

namespace BaseEngineCP
{
    public enum ERecordUpdateType
    {
        RecordStopedFromEngine,
        Finished,
    }
}
