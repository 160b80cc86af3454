/*
 * Turns channels and channel trees into text lines and back. ChannelToLine and ChannelFromLine map
 * one channel to a line and back, SaveTree and LoadTree write and read a tree file, and WriteExt
 * and ReadExt handle addition links keyed by the channel's ID string. Load, the reader of the old
 * single-file list, combines ChannelFromLine and ReadExt. Free text goes through Escape and
 * Unescape so that tabs and line breaks inside it cannot split a field or a line, and numbers use
 * the invariant culture so a file reads back the same under any locale. Load and LoadTree catch
 * every exception, log it and report failure instead of returning partial data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;
using NoPCL;

namespace ChList.File
{
    /// <summary>
    /// Text forms of the channel files. A channel is one line of tab-separated key=value fields;
    /// extended data (addition links) is one line "ID \t url \t url...". A .tree file holds the
    /// tree's parameters as key=value lines, then records: a line ">caption" followed by the IDs
    /// of its channels, one a line.
    /// </summary>
    public static class ChannelsReader
    {
        /// <summary>
        /// Reads the old single-file list (Channels.dat: channel lines of every device) and the
        /// addition links of its companion AdditionLinks.dat. Null when it cannot be read.
        /// </summary>
        public static List<Channel> Load(PclFile file)
        {
            // Any bad field in any line, such as an unknown enum name or a malformed number,
            // throws out of this block, so the whole list is rejected and nothing partial is
            // returned.
            try
            {
                List<string> lines = ReadAllLines(file);
                if (lines == null)
                    return null;
                List<Channel> list = new List<Channel>();
                foreach (string line in lines)
                {
                    // Lines holding only whitespace are skipped here, while LoadTree skips only
                    // truly empty lines.
                    if (line.Trim().Length > 0)
                        list.Add(ChannelFromLine(line));
                }

                // The links file is looked for in the list file's own folder; when it is absent
                // ReadExt returns without touching the channels.
                string links = Path.Combine(Path.GetDirectoryName(file.GetPath()), "AdditionLinks.dat");
                ReadExt(API.Owner.File_FromUri(links), list);
                return list;
            }
            catch (Exception e)
            {
                ChannelList.g_Log.WriteLine("ChannelsReader.Load: " + e.Message);
                return null;
            }
        }

        public static void SaveTree(PclFile file, TreeParams prms, List<TreeNode> nodes)
        {
            List<string> lines = new List<string>();
            // The parameter lines may come in any order, because LoadTree switches on the key, but
            // they must all precede the first '>' record: after a record header every line is read
            // as a channel ID.
            lines.Add("caption=" + Escape(prms.m_Caption));
            lines.Add("file=" + Escape(prms.m_FileName));
            // bool.ToString writes "True" or "False", which bool.Parse reads back; enum values
            // below are written by name, so renaming an enum member makes older files fail to
            // load.
            lines.Add("tv=" + prms.m_bTV);
            lines.Add("radio=" + prms.m_bRadio);
            lines.Add("other=" + prms.m_bOther);
            lines.Add("sort=" + prms.m_SortType);
            lines.Add("group=" + prms.m_GroupType);
            lines.Add("numbers=" + prms.m_ChannelNumberMode);
            lines.Add("compact=" + prms.m_bCompactStyle);
            lines.Add("rootchannels=" + prms.m_bIsPossibleChannelsInRootInGroupMode);
            lines.Add("minbitrate=" + prms.m_MinBitrate.ToString(CultureInfo.InvariantCulture));
            lines.Add("maxbitrate=" + prms.m_MaxBitrate.ToString(CultureInfo.InvariantCulture));
            if (prms.m_ShortProviderIDs != null)
            {
                // Each scan point is four comma-separated parts: tuner type name, device ID as
                // eight hex digits, lnb and position; a device ID of 0x1A2B is written "00001A2B".
                foreach (ShortProviderID sp in prms.m_ShortProviderIDs)
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "scanpoint={0},{1:X8},{2},{3}", sp.m_TunerType, sp.m_DeviceID.All, sp.m_Lnb, sp.m_Position));
            }

            foreach (TreeNode t in nodes)
            {
                lines.Add(">" + Escape(t.m_Caption));
                // A record with a null ID list is written as a bare header, which LoadTree reads
                // back as an empty array rather than null.
                if (t.m_IDs != null)
                {
                    foreach (ChannelID id in t.m_IDs)
                        lines.Add(id.GetAsString());
                }
            }
            file.WriteAllLinesDef(lines.ToArray());
        }

        public static bool LoadTree(PclFile file, out TreeParams prms, List<TreeNode> nodes)
        {
            // prms stays null on every failure path, so callers can rely on it only when true is
            // returned.
            prms = null;
            try
            {
                List<string> lines = ReadAllLines(file);
                if (lines == null)
                    return false;

                TreeParams p = new TreeParams();
                List<ShortProviderID> scanPoints = new List<ShortProviderID>();
                TreeNode cur = null;
                List<ChannelID> ids = new List<ChannelID>();
                foreach (string line in lines)
                {
                    // Only empty lines are skipped; a whitespace-only line before the first record
                    // is ignored for lacking '=', but after a header it is parsed as an ID.
                    if (line.Length == 0)
                        continue;
                    if (line[0] == '>')
                    {
                        // The IDs gathered so far belong to the previous record; ToArray copies
                        // them before the shared list is cleared for the new one.
                        if (cur != null)
                            cur.m_IDs = ids.ToArray();
                        cur = new TreeNode() { m_Caption = Unescape(line.Substring(1)) };
                        nodes.Add(cur);
                        ids.Clear();
                    }
                    else if (cur != null)
                    {
                        // Once a header has been seen, every later non-empty line is treated as a
                        // channel ID, even one shaped like key=value.
                        ChannelID id = new ChannelID();
                        id.PutFromString(line);
                        ids.Add(id);
                    }
                    else
                        ReadTreeParam(p, scanPoints, line);
                }
                // The last record has no following header to close it, so its IDs are stored here.
                if (cur != null)
                    cur.m_IDs = ids.ToArray();
                // With no scanpoint lines, m_ShortProviderIDs keeps whatever TreeParams starts
                // with.
                if (scanPoints.Count > 0)
                    p.m_ShortProviderIDs = scanPoints.ToArray();
                prms = p;
                return true;
            }
            catch (Exception e)
            {
                ChannelList.g_Log.WriteLine("ChannelsReader.LoadTree: " + e.Message);
                // Clears the whole list, including anything the caller had in it, so no half-read
                // records remain.
                nodes.Clear();
                return false;
            }
        }

        private static void ReadTreeParam(TreeParams p, List<ShortProviderID> scanPoints, string line)
        {
            // The line splits at its first '=', so a value may itself contain '='; lines without
            // one, and keys the switch does not know, are ignored.
            int eq = line.IndexOf('=');
            if (eq < 0)
                return;
            string v = line.Substring(eq + 1);
            switch (line.Substring(0, eq))
            {
                case "caption": p.m_Caption = Unescape(v); break;
                case "file": p.m_FileName = Unescape(v); break;
                case "tv": p.m_bTV = bool.Parse(v); break;
                case "radio": p.m_bRadio = bool.Parse(v); break;
                case "other": p.m_bOther = bool.Parse(v); break;
                case "sort": p.m_SortType = (ESortType)Enum.Parse(typeof(ESortType), v); break;
                case "group": p.m_GroupType = (EGroupType)Enum.Parse(typeof(EGroupType), v); break;
                case "numbers": p.m_ChannelNumberMode = (EChannelNumberMode)Enum.Parse(typeof(EChannelNumberMode), v); break;
                case "compact": p.m_bCompactStyle = bool.Parse(v); break;
                case "rootchannels": p.m_bIsPossibleChannelsInRootInGroupMode = bool.Parse(v); break;
                case "minbitrate": p.m_MinBitrate = int.Parse(v, CultureInfo.InvariantCulture); break;
                case "maxbitrate": p.m_MaxBitrate = int.Parse(v, CultureInfo.InvariantCulture); break;
                case "scanpoint":
                    {
                        // A value with fewer than four parts throws, which LoadTree turns into a
                        // failed load.
                        string[] s = v.Split(',');
                        ShortProviderID sp = new ShortProviderID();
                        sp.m_TunerType = (ETunerTypes)Enum.Parse(typeof(ETunerTypes), s[0]);
                        // Hex digits without a prefix: "00001A2B" becomes 6699.
                        sp.m_DeviceID = new DeviceID(uint.Parse(s[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        sp.m_Lnb = int.Parse(s[2], CultureInfo.InvariantCulture);
                        sp.m_Position = int.Parse(s[3], CultureInfo.InvariantCulture);
                        scanPoints.Add(sp);
                    }
                    break;
            }
        }

        internal static string ChannelToLine(Channel ch)
        {
            StringBuilder sb = new StringBuilder();
            // The ID field comes first without a leading tab and every later field starts with
            // one; ChannelFromLine does not depend on the field order.
            sb.Append("id=").Append(ch.m_ID.GetAsString());
            Field(sb, "tuner", ch.m_TunerType.ToString());
            Field(sb, "caption", Escape(ch.m_Caption));
            Field(sb, "num", ch.m_ChannelNumber);
            Field(sb, "orignum", ch.m_OrigenalChannelNumber);
            Field(sb, "index", ch.m_IndexInSourceList);
            Field(sb, "counter", ch.m_ChCounter);
            Field(sb, "freq", ch.m_Frequency);
            Field(sb, "sr", ch.m_SymbolRate);
            // Channel-line booleans are written as 1 or 0, unlike the tree file's True or False.
            Field(sb, "vpol", ch.m_IsVertPol ? 1 : 0);
            Field(sb, "mod", ch.m_DvbModulationPack.Modulation.ToString());
            Field(sb, "fec", ch.m_DvbModulationPack.FEC.ToString());
            Field(sb, "rolloff", ch.m_DvbModulationPack.RollOff.ToString());
            Field(sb, "pilot", ch.m_DvbModulationPack.Pilot.ToString());
            Field(sb, "misctl", ch.m_S2Ext.MultiInputStreamIDCtl ? 1 : 0);
            Field(sb, "mis", ch.m_S2Ext.MultiInputStreamID);
            Field(sb, "lnb", ch.m_Lnb);
            Field(sb, "pos", ch.m_Position);
            Field(sb, "url", Escape(ch.m_Url));
            Field(sb, "provider", Escape(ch.m_ProviderName));
            Field(sb, "network", Escape(ch.m_NetworkName));
            // Flags are written as a plain decimal number and cast back on reading, so every bit,
            // known or not, survives the round trip.
            Field(sb, "flags", ((int)ch.m_Flags));
            Field(sb, "tag", ch.m_ScannerTag.ToString());
            Field(sb, "user", ((int)ch.m_UserChangedFlags));
            Field(sb, "time", ch.m_ImportTime);
            return sb.ToString();
        }

        private static void Field(StringBuilder sb, string key, string value)
        {
            // The value goes in unchanged; callers pass free text through Escape first.
            sb.Append('\t').Append(key).Append('=').Append(value);
        }

        private static void Field(StringBuilder sb, string key, int value)
        {
            Field(sb, key, value.ToString(CultureInfo.InvariantCulture));
        }

        internal static Channel ChannelFromLine(string line)
        {
            Channel ch = new Channel();
            // Escaped text fields hold no raw tab, so splitting on tabs yields exactly the fields
            // written.
            foreach (string f in line.Split('\t'))
            {
                int eq = f.IndexOf('=');
                // Fragments without '=' and unknown keys are skipped, and a key missing from the
                // line leaves that member at its Channel default.
                if (eq < 0)
                    continue;
                string v = f.Substring(eq + 1);
                switch (f.Substring(0, eq))
                {
                    case "id": ch.m_ID.PutFromString(v); break;
                    case "tuner": ch.m_TunerType = (ETunerTypes)Enum.Parse(typeof(ETunerTypes), v); break;
                    case "caption": ch.m_Caption = Unescape(v); break;
                    case "num": ch.m_ChannelNumber = Int(v); break;
                    // Read as an int and then narrowed to ushort.
                    case "orignum": ch.m_OrigenalChannelNumber = (ushort)Int(v); break;
                    case "index": ch.m_IndexInSourceList = Int(v); break;
                    case "counter": ch.m_ChCounter = Int(v); break;
                    case "freq": ch.m_Frequency = Int(v); break;
                    case "sr": ch.m_SymbolRate = Int(v); break;
                    case "vpol": ch.m_IsVertPol = Int(v) != 0; break;
                    case "mod": ch.m_DvbModulationPack.Modulation = (EModulationValues)Enum.Parse(typeof(EModulationValues), v); break;
                    case "fec": ch.m_DvbModulationPack.FEC = (EFecValues)Enum.Parse(typeof(EFecValues), v); break;
                    case "rolloff": ch.m_DvbModulationPack.RollOff = (ERollOffValues)Enum.Parse(typeof(ERollOffValues), v); break;
                    case "pilot": ch.m_DvbModulationPack.Pilot = (EPilotValues)Enum.Parse(typeof(EPilotValues), v); break;
                    case "misctl": ch.m_S2Ext.MultiInputStreamIDCtl = Int(v) != 0; break;
                    case "mis": ch.m_S2Ext.MultiInputStreamID = Int(v); break;
                    case "lnb": ch.m_Lnb = Int(v); break;
                    case "pos": ch.m_Position = Int(v); break;
                    case "url": ch.m_Url = Unescape(v); break;
                    case "provider": ch.m_ProviderName = Unescape(v); break;
                    case "network": ch.m_NetworkName = Unescape(v); break;
                    case "flags": ch.m_Flags = (EChFlags)Int(v); break;
                    case "tag": ch.m_ScannerTag = (Channel.EScannerTag)Enum.Parse(typeof(Channel.EScannerTag), v); break;
                    case "user": ch.m_UserChangedFlags = (EUserChangedFlags)Int(v); break;
                    case "time": ch.m_ImportTime = Int(v); break;
                }
            }
            return ch;
        }

        private static int Int(string v)
        {
            // Parses with the same invariant culture Field writes with; a malformed or
            // out-of-range value throws.
            return int.Parse(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the addition links of the channels that have any; with none the file is removed.
        /// </summary>
        internal static void WriteExt(PclFile file, List<Channel> channels)
        {
            List<string> lines = new List<string>();
            foreach (Channel ch in channels)
            {
                // Channels without links produce no line at all.
                if (ch.m_AdditionLinks == null || ch.m_AdditionLinks.Count == 0)
                    continue;
                // The line starts with the ID string, which ReadExt matches exactly against each
                // channel's own.
                StringBuilder sb = new StringBuilder(ch.m_ID.GetAsString());
                foreach (AdditionLink al in ch.m_AdditionLinks)
                    sb.Append('\t').Append(Escape(al.m_Url));
                lines.Add(sb.ToString());
            }
            // With no links left, an existing file is deleted so that outdated links are not read
            // back later.
            if (lines.Count > 0)
                file.WriteAllLinesDef(lines.ToArray());
            else if (file.IsExists())
                file.DeleteFile();
        }

        /// <summary>
        /// Hands the links of an extended-data file to the channels of the list with those IDs.
        /// </summary>
        internal static void ReadExt(PclFile file, List<Channel> channels)
        {
            List<string> lines = ReadAllLines(file);
            if (lines == null)
                return;
            // When two channels give the same ID string, the later one in the list receives the
            // links.
            Dictionary<string, Channel> byID = new Dictionary<string, Channel>();
            foreach (Channel ch in channels)
                byID[ch.m_ID.GetAsString()] = ch;
            foreach (string line in lines)
            {
                string[] parts = line.Split('\t');
                Channel ch;
                // Lines whose ID matches no channel in the list are ignored.
                if (!byID.TryGetValue(parts[0], out ch))
                    continue;
                // Any existing links are replaced; a line holding only an ID leaves the channel
                // with an empty list.
                ch.m_AdditionLinks = new List<AdditionLink>();
                for (int i = 1; i < parts.Length; ++i)
                    ch.m_AdditionLinks.Add(new AdditionLink() { m_Url = Unescape(parts[i]) });
            }
        }

        /// <summary>
        /// The file's lines, or null when it does not exist.
        /// </summary>
        internal static List<string> ReadAllLines(PclFile file)
        {
            if (!file.IsExists())
                return null;
            List<string> lines = new List<string>();
            // StreamReader without an encoding argument reads UTF-8 and honours a byte order mark.
            using (Stream str = file.OpenExistsStreamForRead())
            {
                using (TextReader reader = new StreamReader(str))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        lines.Add(line);
                }
            }
            file.AfterCloseLastStream();
            return lines;
        }

        private static string Escape(string s)
        {
            // A null string is written as empty, so it reads back as "" rather than null.
            if (s == null)
                return "";
            // Backslashes are doubled first so the backslashes added by the later replacements are
            // not doubled again: a tab becomes the two characters \t, and a text \t becomes \\t,
            // which Unescape turns back into \t.
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            // Text without a backslash was never escaped and is returned as is.
            if (s.IndexOf('\\') < 0)
                return s;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; ++i)
            {
                char c = s[i];
                // A backslash takes the next character literally unless it is t, r or n; a lone
                // trailing backslash is kept as it stands.
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    if (c == 't') c = '\t';
                    else if (c == 'r') c = '\r';
                    else if (c == 'n') c = '\n';
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
