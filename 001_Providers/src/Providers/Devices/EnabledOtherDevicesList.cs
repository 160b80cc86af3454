using System;
using System.Collections.Generic;
using NoPCL;

namespace Providers.Devices
{
    public static class EnabledOtherDevicesList
    {
        public static void IsNewStoreMode(PclFolder appDataFolder) { throw new NotImplementedException(); }
    }
}
