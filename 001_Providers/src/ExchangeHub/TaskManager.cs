using System;
using System.Collections.Generic;

namespace ExchangeHub
{
    public class TaskManager
    {
        public static TaskManager _m;
        public Tools.LogFile m_Log;
        public void Start(ExchangeHub.Task.TaskManagerStartParams startParams) { throw new NotImplementedException(); }
    }
}
