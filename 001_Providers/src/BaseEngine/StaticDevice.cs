using System;
using System.Collections.Generic;
using BaseTypes;

namespace BaseEngine
{
    public static class StaticDevice
    {
        public static void GetTunerState(DeviceID id) { throw new NotImplementedException(); }
    }
}
