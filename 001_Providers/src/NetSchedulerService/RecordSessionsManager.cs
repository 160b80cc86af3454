using System;
using System.Collections.Generic;
using BaseEngine;

namespace NetSchedulerService
{
    public class RecordSessionsManager
    {
        public void OnAfterStopRecord(RecordProcessID id) { throw new NotImplementedException(); }
    }
}
