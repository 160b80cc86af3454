using System;
using System.Text;
using NoPCL;
using Providers.Satellite.TranspondersBase;

namespace Providers.IPTV
{
    /// <summary>
    /// Local copies of IPTV lists kept on the network: "&lt;name&gt;.localcopy.m3u" in the user's
    /// IPTV transponder folder. They are not lists of their own, so the list browser skips them.
    /// </summary>
    public static class M3uLocalCopes
    {
        const string c_Suffix = ".localcopy.m3u";

        public static bool IsLocalCopy(string path)
        {
            return path.EndsWith(c_Suffix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The file a list is read from: a list of the IPTV transponder folders is already local
        /// and is its own file; any other id (an address) gets its local copy, whose name keeps
        /// only letters and digits of the id.
        /// </summary>
        public static PclFile GetLocalFileName(Providers.Satellite.CTransponderListID transponderListID)
        {
            string id = transponderListID.GetIDForTransponderListsBase() ?? "";
            if (id.IndexOfAny(new char[] { '/', '\\', ':' }) < 0)
            {
                PclFile file = MuxTablesManager._m.GetM3uFileForID(id);
                if (file != null)
                    return file;
            }

            StringBuilder name = new StringBuilder();
            foreach (char c in id)
                name.Append(char.IsLetterOrDigit(c) ? c : '_');
            return MuxTablesManager._m.GetTranspondersPath2(BaseTypes.ETunerTypes.IPTV, true).OpenFileInfo(name + c_Suffix);
        }
    }
}
