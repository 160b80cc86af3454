using System;
using System.Collections.Generic;

namespace CPC.Engines
{
    public static class CpcEnginesManager
    {
        public static ICpcEnginesManagerOwner Owner;
    }
}
