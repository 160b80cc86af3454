using System;
using System.Collections.Generic;
using NoPCL;

namespace Providers.IPTV
{
    public static class M3uLocalCopes
    {
        public static bool IsLocalCopy(string path) { throw new NotImplementedException(); }
        public static PclFile GetLocalFileName(Providers.Satellite.CTransponderListID transponderListID) { throw new NotImplementedException(); }
    }
}
