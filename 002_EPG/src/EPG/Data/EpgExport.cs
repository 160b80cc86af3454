using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public static class EpgExport
    {
        public static void ExportXmlTV(string fileName, EpgDataStorage storage, List<EpgChannel> channels) { throw new NotImplementedException(); }
        public static void ExportToHTML(string fileName, EpgDataStorage storage, List<EpgChannel> channels, LanguageID lngID) { throw new NotImplementedException(); }
    }
}
