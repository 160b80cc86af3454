using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public static class Import
    {
        public static XmlInfo m_LastXmlInfo;
        public static List<ImportEpgChannel> ReadEpgFile(NoPCL.PclFile file, object param1, object param2, IProgressDisplay progress, ref string xmlTitle) { throw new NotImplementedException(); }
    }
}
