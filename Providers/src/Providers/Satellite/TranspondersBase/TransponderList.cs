/*
 * Finds, reads and writes tuner channel-list files kept under "Transponders" folders, where a
 * per-user data copy takes precedence over the application's shipped copy. Every folder lookup
 * goes through GetTranspondersPath2, which maps a tuner type to a subfolder under either base
 * folder. LoadTranspondersListInfoLists builds the set of available lists for a tuner type.
 * LoadTranspondersList or LoadNewTerristeralTransponderList then loads the transponders of one
 * chosen list ID. SaveTranspondersList writes edits to the user folder as .UserList or .m3u files,
 * in the formats the loaders read back, so the next load picks them up instead of the shipped
 * file. Many steps catch and discard exceptions, which can leave results empty or partly filled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BaseTypes;
using NoPCL;
using Tools;
using System.IO;


namespace Providers.Satellite.TranspondersBase
{
    /// <summary>
    /// Implements IComparer&lt;ListInfo&gt; so LoadTranspondersListInfoLists can pass the instance
    /// itself to List.Sort, ordering entries by m_ID.
    /// </summary>
    class TransponderList : IComparer<ListInfo>
    {
        /// <summary>
        /// Base folder for the shipped lists. It is read through OpenDirInfo, so its subfolders are
        /// opened but never created. It equals the user folder when no separate app folder could be
        /// opened.
        /// </summary>
        PclFolder m_BaseAppDirecotry;
        /// <summary>
        /// Writable base folder under the application data path. Subfolders are created on demand,
        /// and user edits are saved here.
        /// </summary>
        PclFolder m_BaseUserDirecotry;

        public TransponderList() 
        {
            // Opening the app root folder is skipped on the two UWP platforms. Any exception here
            // is discarded, which leaves the field null for the fallback below.
            try
            {
                if (CPC.Customization.GlobalCPC.CpcPlatform != CPC.Customization.ECpcPlatform.Windows_UWP_Win && CPC.Customization.GlobalCPC.CpcPlatform != CPC.Customization.ECpcPlatform.Windows_UWP_XBOX)
                    m_BaseAppDirecotry = PEMain.st.InitParameters.ApplicationRootPath.OpenOrCreateFolder("Transponders");
            }
            catch (Exception) { }

            m_BaseUserDirecotry = PEMain.st.InitParameters.ApplicationDataPath.OpenOrCreateFolder("Transponders");

            // With no app folder, both bases point to the same folder, so NeedCheckAppFolder sees
            // equal paths and never reloads from it.
            if (m_BaseAppDirecotry == null)
                m_BaseAppDirecotry = m_BaseUserDirecotry;

        }

        /// <summary>
        /// Replaces only the read-only base; the user base set by the constructor is kept.
        /// </summary>
        internal void SetRootPathForTransponders(PclFolder path)
        {
            m_BaseAppDirecotry = path;
        }
        
        /// <summary>
        /// Maps a tuner type to its subfolder name; DVB_T and ISDB_T share TerFiles. Any other
        /// type, DVB_S included, gets an empty name, which is passed unchanged to the folder calls
        /// in GetTranspondersPath2.
        /// </summary>
        private string GetSubFolderByType(ETunerTypes type)
        {
            switch (type)
            {
                case ETunerTypes.DVB_C: return "CabFiles";
                case ETunerTypes.DVB_T: return "TerFiles";
                case ETunerTypes.ISDB_T: return "TerFiles";
                case ETunerTypes.AnalogTV: return "AnalogTv";
                case ETunerTypes.OnlineTV: return "InternetTV";
                case ETunerTypes.IPTV: return "IPTV";
                case ETunerTypes.ATSC: return "ATSC";

                default: return "";
            }
        }
        
        /// <summary>
        /// With user true, returns the type's subfolder under the user base, creating it if
        /// missing. Otherwise returns the subfolder under the app base, which is only opened. Every
        /// load and save in this class resolves its folder through here.
        /// </summary>
        public PclFolder GetTranspondersPath2(ETunerTypes type, bool user)
        {
            string subFolderByType = GetSubFolderByType(type);
            if (user)
                return m_BaseUserDirecotry.OpenOrCreateFolder(subFolderByType);
            else
                return m_BaseAppDirecotry.OpenDirInfo(subFolderByType);
        }

        /// <summary>
        /// Decides whether to fall back to the app folder after the user folder gave count entries.
        /// Returns true only when nothing was found, an app folder exists, and either there is no
        /// user folder or the two paths differ. Example: count 0 with userFolder null and appFolder
        /// set gives true; count 3 gives false at once.
        /// </summary>
        public static bool NeedCheckAppFolder(int count, PclFolder userFolder, PclFolder appFolder)
        {
            if (count != 0)
                return false;
            if (appFolder == null)
                return false;
            if (userFolder == null)
                return true;
            if (appFolder.GetPath() == userFolder.GetPath())
                return false;
            return true;
        }

        /// <summary>
        /// Appends the region/city lists for a terrestrial, cable or ATSC type. The user copy wins,
        /// and the app copy is read instead only when the user copy yields nothing, so the two are
        /// never merged.
        /// </summary>
        private void LoadTranspondersListInfoListsNewTerristeral(ETunerTypes type, List<ListInfo> list)
        {
            PclFolder user_folder = GetTranspondersPath2(type, true);
            PclFolder app_folder = GetTranspondersPath2(type, false);


            List<ListInfo> list0 = user_folder != null 
                ? LoadTranspondersListInfoListsNewTerristeral2(type, user_folder)
                : new List<ListInfo>();
          
            if (NeedCheckAppFolder(list0.Count, user_folder, app_folder))
                list0 = LoadTranspondersListInfoListsNewTerristeral2(type, app_folder);
       

            list.AddRange(list0);
        }
        
        /// <summary>
        /// Parses the list file into one ListInfo per block. A block is a run of lines closed by a
        /// blank line or the end of the file. A block is emitted only if it had a region: line, and
        /// it carries its last region and city values. Other lines, such as transponder data, are
        /// ignored here. A missing file or a read error returns what was collected so far.
        /// </summary>
        private List<ListInfo> LoadTranspondersListInfoListsNewTerristeral2(ETunerTypes type, PclFolder folder)
        {
            List<ListInfo> list = new List<ListInfo>();

            // ATSC lists are in list.txt and all other types in all.list;
            // LoadNewTerristeralTransponderList picks the same names.
            string filename = (type == ETunerTypes.ATSC) ? "list.txt" : "all.list";
            PclFile fi = folder.OpenFileInfo(filename);
            if (fi.IsExists())
            {
                try
                {
                    using (Stream str = fi.OpenExistsStreamForRead())
                    {
                        using (TextReader reader = new StreamReader(str))
                        {
                            string lastRegion = "";
                            string lastCity = "";
                            while (true)
                            {
                                string line = reader.ReadLine();
                                if (line != null)
                                    line = line.Trim();

                                // End of file (a null line) and blank lines both close the current
                                // block. A final block with no trailing blank line is therefore
                                // still emitted before the loop breaks.
                                if (string.IsNullOrEmpty(line))
                                {
                                    if (!string.IsNullOrEmpty(lastRegion))
                                    {
                                        ListInfo li = new ListInfo();
                                        li.m_Region = lastRegion;
                                        li.m_City = lastCity;
                                        li.m_ID = ListInfo.GetRegionID(type, lastRegion, lastCity);
                                        list.Add(li);
                                    }
                                    lastRegion = "";
                                    lastCity = "";
                                    if (line == null)
                                        break;
                                    continue;
                                }

                                // The prefix match ignores case and needs at least one character
                                // after the prefix. Only the whole line is trimmed, so "Region:
                                // North" stores " North" with its leading space.
                                if (line.Length > 7 && CfgString.ToLower(line.Substring(0, 7)) == "region:")
                                {
                                    lastRegion = line.Substring(7);
                                    continue;
                                }
                                // The same rule applies to city:. A later city: or region: line in
                                // the same block overwrites the earlier value.
                                if (line.Length > 5)
                                {
                                    if (CfgString.ToLower(line.Substring(0, 5)) == "city:")
                                    {
                                        lastCity = line.Substring(5);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    // Called after both using blocks have closed the stream; it is skipped if
                    // reading threw.
                    fi.AfterCloseLastStream();
                }
                catch (Exception) { }
            }

            return list;
        }

        /// <summary>
        /// Replaces the contents of list with the lists available for a tuner type. Terrestrial,
        /// cable and ATSC lists come from the all.list/list.txt blocks, and IPTV lists from
        /// M3uFormatMuxTables. Other types come from the *.ini files in the app subfolder plus the
        /// List section of all.list, sorted by ID. An exception leaves list as filled so far and
        /// unsorted.
        /// </summary>
        public void LoadTranspondersListInfoLists(ETunerTypes type, List<ListInfo> list)
        {
            list.Clear();
            try
            {
                // App-side folder. When it is null or does not exist, the ini scan below is
                // skipped and the list stays empty.
                PclFolder pi = GetTranspondersPath2(type, false);

                switch (type)
                {
                    case ETunerTypes.DVB_T:
                    case ETunerTypes.ISDB_T:
                    case ETunerTypes.DVB_C:
                    case ETunerTypes.ATSC:
                        LoadTranspondersListInfoListsNewTerristeral(type, list);
                        return;
                }
               
                if (type == ETunerTypes.IPTV)
                {
                    M3uFormatMuxTables.LoadTranspondersListInfoLists(list);
                    return;
                }

                // AnalogTV reads the TERTYPE section; DVB_S, OnlineTV and the other types that
                // reach this point keep SATTYPE.
                string section = "SATTYPE";
                switch (type)
                {
                    case ETunerTypes.DVB_C: section = "CABTYPE"; break;
                    case ETunerTypes.AnalogTV: section = "TERTYPE"; break;
                    case ETunerTypes.DVB_T: section = "TERTYPE"; break;
                    case ETunerTypes.ISDB_T: section = "TERTYPE"; break;
                    case ETunerTypes.ATSC: section = "TYPE"; break;

                }

                if (pi != null)
                {
                    if (pi.DirectoryExists())
                    {
                        // One entry per *.ini file. Its ID is the file name without extension, so
                        // "abc.ini" gives ID "abc".
                        foreach (string conf_file in pi.GetShortFileNames("*.ini"))
                        {
                            NetIniFile fil = new NetIniFile(pi.OpenFileInfo(conf_file));
                            ListInfo li = new ListInfo();
                            if (type == ETunerTypes.ATSC)
                            {
                                li.Caption = fil.ReadString(section, "1");
                            }
                            else if (type == ETunerTypes.ISDB_T || type == ETunerTypes.DVB_T)
                            {
                                li.m_Region = fil.ReadString(section, "1") + " - ";
                                li.m_City += fil.ReadString(section, "2", "noname");
                            }
                            else
                            {
                                // Key "2" of the section, or "noname" when absent, is appended to
                                // m_Region.
                                li.m_Region += fil.ReadString(section, "2", "noname");
                            }
                            li.m_ID = new CTransponderListID(type, Path.GetFileNameWithoutExtension(conf_file));
                            list.Add(li);
                        }

                        // Only these first cnt entries, the ones from ini files, are checked for
                        // duplicates below. Entries added from the List section are not compared
                        // with each other, though dictionary keys are already unique.
                        int cnt = list.Count;

                        PclFolder user_pi = GetTranspondersPath2(type, true);
                        string allsat_file_name = "all.list";
                        // A user copy of all.list overrides the app one. It is read as an INI file
                        // in code page 1252. Each key of its List section is a list ID, and the
                        // key's value is the caption.
                        PclFile fii = user_pi.FileExists(allsat_file_name) ? user_pi.OpenFileInfo(allsat_file_name) : pi.OpenFileInfo(allsat_file_name);
                        NetIniFile all = new NetIniFile(fii, false, Encodings.GetEncoding(1252));
                        Dictionary<string, string> series = all.ReadSection("List");
                        foreach (string sats in series.Keys)
                        {
                            bool b = true;
                            // b stays true while no ini-derived entry has this ID. A match ends
                            // the loop with b false, so an ini file wins over a List entry with
                            // the same ID.
                            for (int I = 0; I < cnt & b; I++)
                                b = list[I].m_ID.GetIDForTransponderListsBase() != sats;
                            if (b)
                            {
                                ListInfo li = new ListInfo();
                                li.m_ID = new CTransponderListID(type, sats);
                                li.Caption = series[sats];
                                list.Add(li);
                            }

                        }
                    }
                }

                // Sorts with this instance's Compare, that is, by m_ID.
                list.Sort(0, list.Count, this);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Orders ListInfo entries by m_ID; used by the Sort in LoadTranspondersListInfoLists.
        /// </summary>
        public int Compare(ListInfo tx, ListInfo ty) { return tx.m_ID.CompareTo(ty.m_ID); }
        
        /// <summary>
        /// Finds the playlist file for an IPTV list ID and returns the first file that exists, or
        /// null. The search order is user .m3u, user .m3u8, app .m3u, app .m3u8. For example, id
        /// "abc" first tries abc.m3u in the user IPTV folder.
        /// </summary>
        public PclFile GetM3uFileForID(string id)
        {
            string fileName = id;
            PclFolder pi = GetTranspondersPath2(ETunerTypes.IPTV, true);
            if (pi != null)
            {
                PclFile fi = pi.OpenFileInfo(fileName + ".m3u");
                if (fi.IsExists()) return fi;
                fi = pi.OpenFileInfo(fileName + ".m3u8");
                if (fi.IsExists()) return fi;
            }
            pi = GetTranspondersPath2(ETunerTypes.IPTV, false);
            if (pi != null)
            {
                PclFile fi = pi.OpenFileInfo(fileName + ".m3u");
                if (fi.IsExists()) return fi;
                fi = pi.OpenFileInfo(fileName + ".m3u8");
                if (fi.IsExists()) return fi;
            }
            return null;
        }
        /// <summary>
        /// Clears list, then loads the transponders of one region/city block from a terrestrial,
        /// cable or ATSC list. The user's &lt;id&gt;.UserList is read unless force_origenal is set
        /// or the file does not exist; in those cases the app file is used. Returns false only when
        /// that app folder or file is missing. Read errors are swallowed and still return true,
        /// keeping the lines parsed so far.
        /// </summary>
        public bool LoadNewTerristeralTransponderList(ETunerTypes type, List<TransponderInfo> list, string current_id, bool force_origenal)
        {
            list.Clear();
            PclFolder user_pi = GetTranspondersPath2(type, true);
            PclFile fi = null;
            // User edits saved by SaveNewTerristeralTransponderList are stored here under the list
            // ID.
            PclFile user_file = user_pi.OpenFileInfo(current_id + ".UserList");
            if (force_origenal || !user_file.IsExists())
            {
                PclFolder pi = GetTranspondersPath2(type, false);
                if (pi == null)
                    return false;
                fi = pi.OpenFileInfo(type == ETunerTypes.ATSC ? "list.txt" : "all.list");
                if (!fi.IsExists())
                    return false;
            }
            else
            {
                fi = user_file;
            }
               
            
            try
            {
                using (Stream str = fi.OpenExistsStreamForRead())
                {
                    using (TextReader reader = new StreamReader(str))
                    {
                        // lastCity holds the block's combined ID from ListInfo.GetRegionStringID,
                        // not the raw city text, so that it can be compared with current_id.
                        string lastRegion = "";
                        string lastCity = "";
                        while (true)
                        {
                            string line = reader.ReadLine();
                            if (line == null) break;

                            line = line.Trim();

                            // Each line is tested in this order: region:, city:, blank, comment,
                            // data. End of file simply ends the loop.
                            if (line.Length > 7 && CfgString.ToLower(line.Substring(0, 7)) == "region:")
                            {
                                lastRegion = line.Substring(7) ?? "";
                            }
                            else if (line.Length > 5 && CfgString.ToLower(line.Substring(0, 5)) == "city:")
                            {
                                // The ID combines the latest region with this city, so region:
                                // must come before city: within a block.
                                lastCity = ListInfo.GetRegionStringID(lastRegion, line.Substring(5));
                            }
                            else if (line == "")
                            {
                                // Stops after the wanted block. With an empty or null current_id,
                                // reading ends no later than the first blank line that follows a
                                // region line. Otherwise the block state is reset and scanning
                                // continues.
                                if (lastCity == current_id || (!string.IsNullOrEmpty(lastRegion) && string.IsNullOrEmpty(current_id)))
                                    break;
                                lastCity = "";
                                lastRegion = "";
                            }
                            else if (line[0] == ';' || line[0] == '#')
                            {
                                
                            }
                            else
                            {
                                // Data that comes before any city: line is keyed by the region
                                // alone, which matches the IDs of region-only blocks.
                                if (lastCity == "")
                                    lastCity = ListInfo.GetRegionStringID(lastRegion, "");

                                // With a non-empty current_id, data lines from other blocks are
                                // skipped. With no id, every data line up to the stopping blank
                                // line is kept.
                                if (!string.IsNullOrEmpty(current_id))
                                    if (lastCity != current_id)
                                        continue;

                                string[] strs = line.Split(new char[] { ',' });
                                // Lines with fewer than two comma-separated fields are ignored.
                                if (strs.Length >= 2)
                                {
                                    TransponderInfo tp = new TransponderInfo();
                                    tp.m_Frequency = MyStrings.SafeToInt(strs[0]);
                                    // Field 1 is stored multiplied by 1000. For DVB_T and ISDB_T,
                                    // a result still under 500000 is multiplied by 1000 again. So
                                    // "8" gives 8000 and then 8000000, while "8000" gives 8000000
                                    // directly.
                                    tp.m_SymbolRate = MyStrings.SafeToInt(strs[1]) * 1000;
                                    if (type == ETunerTypes.DVB_T || type == ETunerTypes.ISDB_T)
                                    {
                                        tp.m_S2Ext = S2ExtParams.GetAutoPlpValue();
                                        if (tp.m_SymbolRate < 500000)
                                            tp.m_SymbolRate *= 1000;
                                    }

                                    // A third field is used both as the modulation text and as the
                                    // channel name.
                                    if (strs.Length >= 3)
                                        tp.m_DvbModulationPack.Modulation = Values.ModulationFromString(strs[2]); 
                                        
                                    if (strs.Length > 2)
                                        tp.m_ChName = strs[2].Trim();

                                    // Entries whose frequency or symbol rate came out as zero are
                                    // dropped.
                                    if (tp.m_Frequency != 0)
                                        if (tp.m_SymbolRate != 0)
                                            list.Add(tp);
                                }
                            }
                        }
                    }
                }
                // Runs after the using blocks close the stream; it is skipped if reading threw.
                fi.AfterCloseLastStream();
            }
            catch (Exception) { }
            return (true);
        }

        /// <summary>
        /// Rewrites the user's &lt;id&gt;.UserList for a terrestrial, cable or ATSC list, in the
        /// format LoadNewTerristeralTransponderList reads. The file holds a region: line, an
        /// optional city: line, one data line per transponder and a closing blank line. Returns
        /// false when the ID cannot be split into region and city. Write errors are swallowed and
        /// still return true.
        /// </summary>
        private bool SaveNewTerristeralTransponderList(ETunerTypes type, List<TransponderInfo> list, string current_id)
        {
            PclFile fi = GetTranspondersPath2(type, true).OpenFileInfo(current_id + ".UserList");
            try
            {
                List<string> user_lines = new List<string>();

                // The old file is removed first, so the write below starts from nothing.
                if (fi.IsExists())
                    fi.DeleteFile();

                string region;
                string city;
                if (!ListInfo.ExtractRegionID(current_id, out region, out city))
                    return false;
                    

                user_lines.Add("region:" + region);

                if (!string.IsNullOrEmpty(city))
                    user_lines.Add("city:" + city);


                foreach(var tp in list)
                {
                    // DVB_T and ISDB_T lines hold the frequency, the symbol rate divided by 1000
                    // and an optional channel name. For example, 474000 and 8000000 give
                    // "474000,8000", which the loader turns back into 8000000.
                    if (type == ETunerTypes.DVB_T || type == ETunerTypes.ISDB_T)
                    {
                        string line = string.Format("{0},{1}", tp.m_Frequency, tp.m_SymbolRate / 1000);
                        if (!string.IsNullOrEmpty(tp.m_ChName))
                        {
                            line = line + ',' + tp.m_ChName;
                        }
                        user_lines.Add(line);
                    }
                    else
                    {
                        // Other types write the modulation text as the third field. The loader
                        // reads that field back as both modulation and channel name.
                        string line = string.Format("{0},{1},{2}",
                            tp.m_Frequency, tp.m_SymbolRate / 1000, Values.ModulationAsString(tp.m_DvbModulationPack.Modulation, false));
                        user_lines.Add(line);
                    }
                }
                
                // The trailing blank line closes the block, which is the block end the loader
                // looks for.
                user_lines.Add("");

                fi.WriteAllLinesDef(user_lines.ToArray());


            }
            catch (Exception) { }
            return (true);
        }

        /// <summary>
        /// Writes the list to &lt;id&gt;.m3u in the user IPTV folder as UTF-8, replacing any
        /// existing file. The content is a #EXTM3U header, then for each entry an #EXTINF line with
        /// duration 0 and the channel name, followed by its URL. GetM3uFileForID checks this path
        /// first. Errors are swallowed and true is returned regardless.
        /// </summary>
        private bool SaveIPTVPlayList(List<TransponderInfo> list, string current_id)
        {
            string filename = Path.Combine(GetTranspondersPath2(ETunerTypes.IPTV, true).GetPath(), current_id + ".m3u");
            try
            {
                List<string> lines = new List<string>();

                lines.Add("#EXTM3U");
                foreach (TransponderInfo tp in list)
                {
                    lines.Add(string.Format("#EXTINF:0,{0}", tp.m_ChName));
                    lines.Add(tp.m_Url);
                }

                System.IO.File.WriteAllLines(filename, lines.ToArray(), Encoding.UTF8);
            }
            catch (Exception) { }
            return (true);
        }
        
        /// <summary>
        /// Saves an edited list to the user folder, with the format chosen by the ID's tuner type.
        /// Terrestrial, cable and ATSC get a line-based .UserList, IPTV gets an .m3u, and DVB_S
        /// gets an INI-style .UserList. Other types are not saved.
        /// </summary>
        public void SaveTranspondersList(List<TransponderInfo> list, CTransponderListID _id)
        { 
            ETunerTypes type = _id.Type;
            // This ID string names the user file and, for DVB_S, also the INI section.
            string current_id = _id.GetIDForTransponderListsBase();

            switch (type)
            {
                case ETunerTypes.DVB_T: 
                case ETunerTypes.ISDB_T:
                case ETunerTypes.DVB_C:
                case ETunerTypes.ATSC:
                    SaveNewTerristeralTransponderList(type, list, current_id);
                    return;
            }

            if (type == ETunerTypes.IPTV)
            {
                SaveIPTVPlayList(list, current_id);
                return;
            }
            if (type == ETunerTypes.DVB_S)
            {
                // Without a user folder nothing is saved.
                if (GetTranspondersPath2(type, true) == null)
                    return;
                PclFile fi = GetTranspondersPath2(type, true).OpenFileInfo(current_id + ".UserList");
                try
                {
                    if (fi.IsExists())
                        fi.DeleteFile();
                }
                catch (Exception) { }
                // The INI section is named after the list ID. Key "0" holds the count and keys "1"
                // to "n" hold one transponder each, the layout LoadTranspondersList reads back.
                // Exceptions from these writes are not caught here.
                NetIniFile user_file = new NetIniFile(fi);
                user_file.WriteInt(current_id, "0", list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    TransponderInfo tp = list[i];
                    // FEC values without a case below, such as auto, are written as "34".
                    string fec = "34";
                    switch (tp.m_DvbModulationPack.FEC)
                    {
                        case EFecValues.FEC_1_2: fec = "12"; break;
                        case EFecValues.FEC_2_3: fec = "23"; break;
                        case EFecValues.FEC_3_4: fec = "34"; break;
                        case EFecValues.FEC_3_5: fec = "35"; break;
                        case EFecValues.FEC_4_5: fec = "45"; break;
                        case EFecValues.FEC_5_6: fec = "56"; break;
                        case EFecValues.FEC_5_11: fec = "511"; break;
                        case EFecValues.FEC_7_8: fec = "78"; break;
                        case EFecValues.FEC_8_9: fec = "89"; break;
                        case EFecValues.FEC_9_10: fec = "910"; break;
                        case EFecValues.FEC_1_4: fec = "14"; break;
                        case EFecValues.FEC_1_3: fec = "13"; break;
                        case EFecValues.FEC_2_5: fec = "25"; break;
                    }
                    // The format starts at index 1, so i + 1 does not appear in the value. The
                    // value is frequency, H or V, symbol rate divided by 1000, and FEC. Example:
                    // 11766000, horizontal, 27500000 and FEC 3/4 give "11766000,H,27500,34". The
                    // loader multiplies 27500 back to 27500000.
                    string value = string.Format("{1},{2},{3},{4}", i + 1, tp.m_Frequency, tp.m_IsVertPol ? "V" : "H", tp.m_SymbolRate / 1000, fec);
                    // For any modulation other than QPSK, the modulation text follows as the fifth
                    // field. Pilot and roll-off flags are appended only when they hold a concrete
                    // value.
                    if (tp.m_DvbModulationPack.Modulation != EModulationValues.mQPSK)
                    {
                        value = value + ',' + Values.ModulationAsString(tp.m_DvbModulationPack.Modulation, false);

                        switch (tp.m_DvbModulationPack.Pilot)
                        {
                            case EPilotValues.Off: value += ",p:off"; break;
                            case EPilotValues.On: value += ",p:on"; break;
                        }

                        switch (tp.m_DvbModulationPack.RollOff)
                        {
                            case ERollOffValues.r20: value += ",r:20"; break;
                            case ERollOffValues.r25: value += ",r:25"; break;
                            case ERollOffValues.r35: value += ",r:35"; break;
                        }
                    }

                    // The mis flag is written only for DVB-S2 modulations that have
                    // multi-input-stream control switched on.
                    if (type == ETunerTypes.DVB_S && Values.IsDvbS2(tp.m_DvbModulationPack.Modulation) && tp.m_S2Ext.MultiInputStreamIDCtl)
                    {
                        value += ",mis";
                    }

                    user_file.WriteString(current_id, (i + 1).ToString(), value);
                }
                user_file.Save();
            }
            return;
        }

        /// <summary>
        /// Clears p.m_ResultList and loads the transponders for p.m_ID into it; a null ID leaves
        /// the result empty. Terrestrial, cable and ATSC go through
        /// LoadNewTerristeralTransponderList, whose result is discarded. IPTV and OnlineTV load the
        /// local M3U copy of the CustomListProvider found for p.m_DeviceID. All other types read an
        /// INI section.
        /// </summary>
        public void LoadTranspondersList(LoadTranspondersListParams p)
        {
            p.m_ResultList.Clear();
            if (p.m_ID == null)
                return;
            string current_id = p.m_ID.GetIDForTransponderListsBase();

            switch (p.m_TunerType)
            {
                case ETunerTypes.DVB_T:
                case ETunerTypes.ISDB_T:
                case ETunerTypes.DVB_C:
                case ETunerTypes.ATSC:
                    LoadNewTerristeralTransponderList(p.m_TunerType, p.m_ResultList, current_id, p.m_bForceOrigenal);
                    return;
            }

            if (p.m_TunerType == ETunerTypes.IPTV || p.m_TunerType == ETunerTypes.OnlineTV)
            {
                // Without a providers manager, or when the device's provider is not a
                // CustomListProvider, the result stays empty.
                if (ProvidersManager._m != null)
                {
                    Provider provider = ProvidersManager._m.FindProviderForDeviceID(p.m_DeviceID);
                    if (provider is CustomListProvider)
                    {
                        PclFile localFile = Providers.IPTV.M3uLocalCopes.GetLocalFileName(provider.GetTranponderListID());
                        p.m_M3uFileInfo = new ChList.Import.M3uFormat.M3uFileInfo();
                        ChList.Import.M3uFormat.LoadM3uTransponders(p.m_ResultList, localFile, p.m_M3uFileInfo, (CustomListProvider)provider);
                    }
                }
                return;
            }


            NoPCL.PclFolder user_pi = GetTranspondersPath2(p.m_TunerType, true);
            NoPCL.PclFolder pi = GetTranspondersPath2(p.m_TunerType, false);

            PclFile user_file = user_pi.OpenFileInfo(current_id + ".UserList");

            // origenal selects the section. True reads section current_id, from the user file or
            // from all.list. False reads a fixed section from <id>.ini.
            bool origenal = true;
            if (p.m_bForceOrigenal || !user_file.IsExists())
            {
                if (pi != null)
                {

                    // all.list is chosen when its write time is later than that of <id>.ini; equal
                    // times pick the ini file. With no app folder, the user path is kept even if
                    // that file does not exist.
                    origenal = (pi.OpenFileInfo("all.list").GetWriteDateTime() > pi.OpenFileInfo(current_id + ".ini").GetWriteDateTime());
                    user_file = pi.OpenFileInfo(origenal ? "all.list" : current_id + ".ini");
                }

            }

            // Read as INI in code page 1252. Key "0" gives the line count (0 when absent), and
            // keys 1 to that count hold the lines.
            NetIniFile user_list = new NetIniFile(user_file, false, Encodings.GetEncoding(1252));
            string section = origenal ? current_id : p.m_TunerType == ETunerTypes.ATSC ? "ATSC" : "DVB";
            int num = user_list.ReadInt(section, "0", 0);
            for (int i = 1; i <= num; i++)
            {
                string line = user_list.ReadString(section, i.ToString(), "");

                // lyngsat.ini contains length -name  after ";"
                int j = line.IndexOf(';');
                if (j > -1)
                    line = line.Substring(0, j);

                // Empty lines, including lines that held only a ; comment, are skipped. Every
                // other line adds one TransponderInfo. A type with no case below still adds one,
                // with default values.
                line = line.Trim();
                if (line.Length > 0)
                {
                    string[] strs = line.Split(new char[] { ',' });
                    {
                        // Fields are trimmed, so "11766, H" parses the same as "11766,H".
                        for (j = 0; j < strs.Length; j++)
                            strs[j] = strs[j].Trim();

                        TransponderInfo tp = new TransponderInfo();
                        switch (p.m_TunerType)
                        {
                            case ETunerTypes.DVB_T:
                            case ETunerTypes.ISDB_T:
                                tp.m_ChName = strs[0];
                                // A value under 10000 is multiplied by 1000, so 474 gives 474000.
                                // Field 4 must exist: a line with fewer than five fields throws,
                                // and this method catches nothing.
                                double freq = CfgString.ToDouble(strs[1]);
                                if (freq < 10000)
                                    freq *= 1000;
                                tp.m_Frequency = (int)freq;
                                // Field 4 selects the symbol-rate value: "2k" gives 2000000, "6"
                                // or "0" gives 6000000, "7" or "1" gives 7000000, and anything
                                // else gives 8000000.
                                switch (strs[4])
                                {
                                    case "2k": tp.m_SymbolRate = 2000000; break;
                                    case "6": tp.m_SymbolRate = 6000000; break;
                                    case "7": tp.m_SymbolRate = 7000000; break;
                                    case "8": tp.m_SymbolRate = 8000000; break;
                                    case "0": tp.m_SymbolRate = 6000000; break;
                                    case "1": tp.m_SymbolRate = 7000000; break;
                                    default: tp.m_SymbolRate = 8000000; break;
                                }
                                break;
                            case ETunerTypes.DVB_C:
                                // Symbol rates under 1000000 are multiplied by 1000, so 6900 gives
                                // 6900000. Field 2 is the QAM order; any value other than 16, 32,
                                // 64, 128 or 256 leaves NotDefined.
                                tp.m_Frequency = (int)CfgString.ToDouble(strs[0]);
                                tp.m_SymbolRate = MyStrings.SafeToInt(strs[1]);
                                if (tp.m_SymbolRate < 1000000)
                                    tp.m_SymbolRate *= 1000;
                                int mod = MyStrings.SafeToInt(strs[2]);
                                tp.m_DvbModulationPack.Modulation = EModulationValues.NotDefined;
                                switch (mod)
                                {
                                    case 16: tp.m_DvbModulationPack.Modulation = EModulationValues.m16QAM; break;
                                    case 32: tp.m_DvbModulationPack.Modulation = EModulationValues.m32QAM; break;
                                    case 64: tp.m_DvbModulationPack.Modulation = EModulationValues.m64QAM; break;
                                    case 128: tp.m_DvbModulationPack.Modulation = EModulationValues.m128QAM; break;
                                    case 256: tp.m_DvbModulationPack.Modulation = EModulationValues.m256QAM; break;
                                }
                                break;
                            case ETunerTypes.DVB_S:
                                tp.m_S2Ext = S2ExtParams.GetAutoPlpValue();
                                tp.m_Frequency = (int)CfgString.ToDouble(strs[0]);
                                // Frequencies under 40000 are multiplied by 1000, so 11766 gives
                                // 11766000. The defaults are QPSK, auto FEC, and undefined pilot
                                // and roll-off, until later fields override them.
                                if (tp.m_Frequency < 40000)
                                    tp.m_Frequency *= 1000;
                                tp.m_DvbModulationPack.Modulation = EModulationValues.mQPSK;
                                char pol = strs[1][0];
                                // Only the first character of field 1 counts: V or R means
                                // vertical, and anything else means horizontal.
                                tp.m_IsVertPol = (pol == 'V' || pol == 'R');
                                tp.m_SymbolRate = MyStrings.SafeToInt(strs[2]);
                                tp.m_DvbModulationPack.RollOff = ERollOffValues.NotDefined;
                                tp.m_DvbModulationPack.Pilot = EPilotValues.NotDefined;
                                if (tp.m_SymbolRate < 1000000)
                                    tp.m_SymbolRate *= 1000;
                                tp.m_DvbModulationPack.FEC = EFecValues.FEC_AUTO;

                                // Field 3 is the FEC code as SaveTranspondersList writes it. "91"
                                // is also read as 9/10, and unknown codes keep auto.
                                if (strs.Length > 3)
                                {
                                    switch (strs[3])
                                    {
                                        case "12": tp.m_DvbModulationPack.FEC = EFecValues.FEC_1_2; break;
                                        case "23": tp.m_DvbModulationPack.FEC = EFecValues.FEC_2_3; break;
                                        case "34": tp.m_DvbModulationPack.FEC = EFecValues.FEC_3_4; break;
                                        case "35": tp.m_DvbModulationPack.FEC = EFecValues.FEC_3_5; break;
                                        case "45": tp.m_DvbModulationPack.FEC = EFecValues.FEC_4_5; break;
                                        case "56": tp.m_DvbModulationPack.FEC = EFecValues.FEC_5_6; break;
                                        case "511": tp.m_DvbModulationPack.FEC = EFecValues.FEC_5_11; break;
                                        case "78": tp.m_DvbModulationPack.FEC = EFecValues.FEC_7_8; break;
                                        case "89": tp.m_DvbModulationPack.FEC = EFecValues.FEC_8_9; break;
                                        case "910": tp.m_DvbModulationPack.FEC = EFecValues.FEC_9_10; break;
                                        case "91": tp.m_DvbModulationPack.FEC = EFecValues.FEC_9_10; break;
                                        case "14": tp.m_DvbModulationPack.FEC = EFecValues.FEC_1_4; break;
                                        case "13": tp.m_DvbModulationPack.FEC = EFecValues.FEC_1_3; break;
                                        case "25": tp.m_DvbModulationPack.FEC = EFecValues.FEC_2_5; break;
                                    }

                                    // Field 4 is a modulation name, compared in upper case. S2
                                    // means NBC 8PSK, and unknown names keep QPSK. Fields from
                                    // index 5 on are lower-cased flags for mis, pilot and
                                    // roll-off, matching what SaveTranspondersList appends.
                                    if (strs.Length >= 5)
                                    {
                                        string ss = CfgString.ToUpper(strs[4]);

                                        if (ss == "S2") tp.m_DvbModulationPack.Modulation = EModulationValues.mNBC_8PSK;
                                        if (ss == "NBC_8PSK") tp.m_DvbModulationPack.Modulation = EModulationValues.mNBC_8PSK;
                                        if (ss == "NBC_QPSK") tp.m_DvbModulationPack.Modulation = EModulationValues.mNBC_QPSK;
                                        if (ss == "16APSK") tp.m_DvbModulationPack.Modulation = EModulationValues.m16APSK;
                                        if (ss == "32APSK") tp.m_DvbModulationPack.Modulation = EModulationValues.m32APSK;
                                        if (ss == "QPSK") tp.m_DvbModulationPack.Modulation = EModulationValues.mQPSK;

                                        for (int z = 5; z < strs.Length; z++)
                                        {
                                            string zz = CfgString.ToLower(strs[z]);
                                            if (zz == "mis")
                                                tp.m_S2Ext.MultiInputStreamIDCtl = true;
                                            else if (zz == "p:on")
                                                tp.m_DvbModulationPack.Pilot = EPilotValues.On;
                                            else if (zz == "p:off")
                                                tp.m_DvbModulationPack.Pilot = EPilotValues.Off;
                                            else if (zz == "p:notdefined")
                                                tp.m_DvbModulationPack.Pilot = EPilotValues.NotDefined;
                                            else if (zz == "r:notdefined")
                                                tp.m_DvbModulationPack.RollOff = ERollOffValues.NotDefined;
                                            else if (zz == "r:20")
                                                tp.m_DvbModulationPack.RollOff = ERollOffValues.r20;
                                            else if (zz == "r:25")
                                                tp.m_DvbModulationPack.RollOff = ERollOffValues.r25;
                                            else if (zz == "r:35")
                                                tp.m_DvbModulationPack.RollOff = ERollOffValues.r35;
                                        }
                                    }
                                }
                                break;
                            case ETunerTypes.ATSC:
                                tp.m_Frequency = (int)CfgString.ToDouble(strs[0]);
                                tp.m_DvbModulationPack.Modulation = EModulationValues.NotDefined;
                                tp.m_SymbolRate = MyStrings.SafeToInt(strs[1]);
                                if (tp.m_SymbolRate < 1000000)
                                    tp.m_SymbolRate *= 1000;
                                // The upper-cased field 2 is compared with the text of each
                                // EModulationValues member. The first match wins, and no match
                                // leaves NotDefined.
                                if (strs.Length > 2)
                                {
                                    string atscMod = CfgString.ToUpper(strs[2]);
                                    foreach (EModulationValues modulation in System.Enum.GetValues(typeof(EModulationValues)))
                                    {
                                        if (atscMod == Values.ModulationAsString(modulation, false))
                                        {
                                            tp.m_DvbModulationPack.Modulation = modulation; break;
                                        }
                                    }
                                }
                                break;
                        }
                        p.m_ResultList.Add(tp);
                    }
                }
            }
        }
    }
}
