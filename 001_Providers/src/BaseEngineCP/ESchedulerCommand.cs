using System;
using System.Collections.Generic;

namespace BaseEngineCP
{
    public enum ESchedulerCommand
    {
        PowerOff,
        StandBy,
        Hibernate,
    }
}
