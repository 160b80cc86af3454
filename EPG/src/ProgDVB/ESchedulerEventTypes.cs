/*
 * Two kinds of scheduler event: a recording or a reminder.
 */
using System;
using System.Collections.Generic;

namespace ProgDVB
{
    public enum ESchedulerEventTypes
    {
        Record,
        Reminder,
    }
}
