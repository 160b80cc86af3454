/*
 * Kind of a SchedulerTimeInterval; Record is its only value.
 */
using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public enum SchedulerTimeLineType
    {
        Record,
    }
}
