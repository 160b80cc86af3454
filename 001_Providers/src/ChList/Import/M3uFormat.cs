using System;
using System.Collections.Generic;
using BaseTypes;
using NoPCL;

namespace ChList.Import
{
    public class M3uFormat
    {
        public static void LoadM3uTransponders(List<TransponderInfo> result, PclFile file, M3uFileInfo info, Providers.CustomListProvider provider) { throw new NotImplementedException(); }
        public class M3uFileInfo
        {
            public M3uFileInfo() { }
        }
    }
}
