using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Tools
{
    /// <summary>
    /// INI file: "[Section]" lines, "key=value" lines, full-line comments starting with ';'.
    /// Section and key names ignore case. The file is read once when the object is made; each write
    /// goes to disk at once, as profile writes do. Text after the first '=' is the value, so a ';'
    /// inside a value is kept.
    /// </summary>
    public class NetIniFile
    {
        readonly NoPCL.PclFile m_File;
        readonly Encoding m_Encoding;
        readonly Dictionary<string, Dictionary<string, string>> m_Sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public NetIniFile(NoPCL.PclFile file) : this(file, false, new UTF8Encoding(false)) { }

        /// <param name="readOnly">Every caller passes false; no read-only mode is kept.</param>
        public NetIniFile(NoPCL.PclFile file, bool readOnly, Encoding encoding)
        {
            m_File = file;
            m_Encoding = encoding;
            if (!file.IsExists())
                return;
            Dictionary<string, string> section = null;
            using (StreamReader r = new StreamReader(file.OpenExistsStreamForRead(), encoding, true))
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line[0] == ';')
                        continue;
                    if (line[0] == '[' && line.EndsWith("]"))
                    {
                        section = GetSection(line.Substring(1, line.Length - 2).Trim(), true);
                        continue;
                    }
                    int eq = line.IndexOf('=');
                    if (section != null && eq > 0)
                        section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            file.AfterCloseLastStream();
        }

        Dictionary<string, string> GetSection(string name, bool create)
        {
            Dictionary<string, string> s;
            if (!m_Sections.TryGetValue(name, out s) && create)
            {
                s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                m_Sections[name] = s;
            }
            return s;
        }

        public string ReadString(string section, string key) { return ReadString(section, key, ""); }

        public string ReadString(string section, string key, string def)
        {
            Dictionary<string, string> s = GetSection(section, false);
            string v;
            if (s != null && s.TryGetValue(key, out v))
                return v;
            return def;
        }

        public int ReadInt(string section, string key, int def)
        {
            int v;
            return int.TryParse(ReadString(section, key, null), out v) ? v : def;
        }

        /// <summary>
        /// "1"/"0" and "true"/"false" are read; anything else gives the default.
        /// </summary>
        public bool ReadBool(string section, string key, bool def)
        {
            string v = ReadString(section, key, null);
            if (v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase))
                return true;
            if (v == "0" || string.Equals(v, "false", StringComparison.OrdinalIgnoreCase))
                return false;
            return def;
        }

        /// <summary>
        /// A copy of the section's keys and values in file order; empty when there is no such
        /// section.
        /// </summary>
        public Dictionary<string, string> ReadSection(string section)
        {
            Dictionary<string, string> s = GetSection(section, false);
            return s == null ? new Dictionary<string, string>() : new Dictionary<string, string>(s);
        }

        public void WriteString(string section, string key, string value)
        {
            GetSection(section, true)[key] = value ?? "";
            Save();
        }

        public void WriteInt(string section, string key, int value) { WriteString(section, key, value.ToString()); }
        public void WriteBool(string section, string key, bool value) { WriteString(section, key, value ? "1" : "0"); }

        public void Save()
        {
            using (StreamWriter w = new StreamWriter(m_File.OpenStreamForWrite(), m_Encoding))
            {
                foreach (KeyValuePair<string, Dictionary<string, string>> s in m_Sections)
                {
                    w.WriteLine("[" + s.Key + "]");
                    foreach (KeyValuePair<string, string> kv in s.Value)
                        w.WriteLine(kv.Key + "=" + kv.Value);
                }
            }
            m_File.AfterCloseLastStream();
        }
    }
}
