using System;
using System.Collections.Generic;
using BaseEngine;

namespace ProvidersEngine.Scheduler
{
    public static class SchedulerProcessor
    {
        public static void AfterStopRecord(RecordProcessID id, object param) { throw new NotImplementedException(); }
    }
}
