using System;
using System.Collections.Generic;

namespace ProvidersEngine.Scheduler
{
    public class SReminderParams
    {
    }
}
