using System;
using System.Collections.Generic;

namespace ExchangeHub.Task
{
    public class TaskManagerStartParams
    {
        public TaskManagerStartParams() { }
    }
}
