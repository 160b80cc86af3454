using System;
using System.Collections.Generic;

namespace Providers
{
    public class SatelliteTunerProvider
    {
        public static string GetPositionTextFixed(int pos) { throw new NotImplementedException(); }
        public static string GetPositionText(int pos) { throw new NotImplementedException(); }
    }
}
