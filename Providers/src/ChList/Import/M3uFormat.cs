using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BaseTypes;
using NoPCL;

namespace ChList.Import
{
    /// <summary>
    /// Reads M3U / M3U8 playlists: each address line becomes one entry, named by the #EXTINF line
    /// before it (or by the address when there is none).
    /// </summary>
    public class M3uFormat
    {
        public class M3uFileInfo
        {
        }

        /// <summary>
        /// Appends the playlist's entries to result; a missing file adds nothing. Text is UTF-8
        /// unless a byte order mark says otherwise.
        /// </summary>
        public static void LoadM3uTransponders(List<TransponderInfo> result, PclFile file, M3uFileInfo info, Providers.CustomListProvider provider)
        {
            if (file == null || !file.IsExists())
                return;

            using (Stream str = file.OpenExistsStreamForRead())
            using (TextReader reader = new StreamReader(str, Encoding.UTF8, true))
            {
                string name = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                        continue;
                    if (line.StartsWith("#EXTINF:", StringComparison.OrdinalIgnoreCase))
                    {
                        name = GetExtInfName(line);
                        continue;
                    }
                    if (line[0] == '#')
                        continue;

                    TransponderInfo tp = new TransponderInfo();
                    tp.m_Url = line;
                    tp.m_ChName = string.IsNullOrEmpty(name) ? line : name;
                    result.Add(tp);
                    name = null;
                }
            }
            file.AfterCloseLastStream();
        }

        /// <summary>
        /// The title is what follows the first comma outside quoted attribute values:
        /// '#EXTINF:-1 group-title="News, World",BBC' gives "BBC".
        /// </summary>
        static string GetExtInfName(string line)
        {
            bool quoted = false;
            for (int i = 8; i < line.Length; i++)
            {
                if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ',' && !quoted)
                    return line.Substring(i + 1).Trim();
            }
            return null;
        }
    }
}
