using System;
using System.Collections.Generic;

namespace Tools
{
    public class NetIniFile
    {
        public NetIniFile(NoPCL.PclFile file) { }
        public NetIniFile(NoPCL.PclFile file, bool readOnly, System.Text.Encoding encoding) { }
        public string ReadString(string section, string key) { throw new NotImplementedException(); }
        public string ReadString(string section, string key, string def) { throw new NotImplementedException(); }
        public int ReadInt(string section, string key, int def) { throw new NotImplementedException(); }
        public bool ReadBool(string section, string key, bool def) { throw new NotImplementedException(); }
        public Dictionary<string, string> ReadSection(string section) { throw new NotImplementedException(); }
        public void WriteString(string section, string key, string value) { throw new NotImplementedException(); }
        public void WriteInt(string section, string key, int value) { throw new NotImplementedException(); }
        public void WriteBool(string section, string key, bool value) { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
    }
}
