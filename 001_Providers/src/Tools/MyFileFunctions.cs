using System;
using System.Collections.Generic;
using System.IO;

namespace Tools
{
    public static class MyFileFunctions
    {
        public static System.Xml.XmlReader CreateXmlReader(TextReader reader) { throw new NotImplementedException(); }
    }
}
