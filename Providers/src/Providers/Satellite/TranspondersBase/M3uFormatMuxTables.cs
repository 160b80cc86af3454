/*
 * Builds the catalogue of IPTV playlists, adding one ListInfo per m3u file. It scans the user IPTV
 * folder and then, when TransponderList.NeedCheckAppFolder allows, the application folder, so user
 * entries come first in the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Providers.Satellite;
using Tools;
using NoPCL;

namespace Providers.Satellite.TranspondersBase
{
    internal class M3uFormatMuxTables
    {
        private static void ScanM3uFromDirectory(List<ListInfo> list, NoPCL.PclFolder dir)
        {
            // Any failure silently ends the scan of this folder; entries added before it stay in
            // the list.
            try
            {
                foreach (string path in dir.GetShortFileNames("*.m3u*"))  // need to correctly handle both .m3u and .m3u8
                {
                    // but must skip local copies => not official TL -> *.localcopy.m3u
                    if (IPTV.M3uLocalCopes.IsLocalCopy(path))
                        continue;

                    ListInfo info = new ListInfo();
                    string name = System.IO.Path.GetFileNameWithoutExtension(path);
                    // A name like "North - City" splits at the first " - " into region "North" and
                    // city "City", with Trim dropping the space left after the dash. A name
                    // lacking the separator, or starting with it, becomes the whole caption.
                    int sep_pos = name.IndexOf(" - ");
                    if (sep_pos > 0)
                    {
                        info.m_Region = name.Substring(0, sep_pos).Trim();
                        info.m_City = name.Substring(sep_pos + 2).Trim();
                    }
                    else
                        info.Caption = name;

                    // The id is the file name without extension, kept in its original case.
                    info.m_ID = new CTransponderListID(BaseTypes.ETunerTypes.IPTV, System.IO.Path.GetFileNameWithoutExtension(path));
                    list.Add(info);
                }
            }
            catch
            {
                // A dir for sat could not exist, bub this must not generate exception
            }
        }

        public static void LoadTranspondersListInfoLists(List<ListInfo> list)
        {
            // The caller's list is emptied first, so afterwards it holds only the result of this
            // scan.
            list.Clear();

            NoPCL.PclFolder app_path = MuxTablesManager._m.GetTranspondersPath2(BaseTypes.ETunerTypes.IPTV, false);
            NoPCL.PclFolder user_path = MuxTablesManager._m.GetTranspondersPath2(BaseTypes.ETunerTypes.IPTV, true);

            ScanM3uFromDirectory(list, user_path);

            if (TransponderList.NeedCheckAppFolder(0, user_path, app_path))
                ScanM3uFromDirectory(list, app_path);
        }
    }
}
