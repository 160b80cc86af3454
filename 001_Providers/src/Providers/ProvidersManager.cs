using System;
using System.Collections.Generic;
using BaseTypes;

namespace Providers
{
    public class ProvidersManager
    {
        public static ProvidersManager _m;
        public Provider GetDefaultProvider() { throw new NotImplementedException(); }
        public Provider FindProviderForDeviceID(DeviceID id) { throw new NotImplementedException(); }
        public static string stGetProviderCaptionByShortProviderID(ShortProviderID id) { throw new NotImplementedException(); }
    }
}
