using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public class XmlInfo
    {
        public XmlInfo() { }
        public Dictionary<string, string> m_DocAttrs;
    }
}
