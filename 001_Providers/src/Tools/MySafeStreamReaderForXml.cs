using System;
using System.Collections.Generic;
using System.IO;

namespace Tools
{
    public class MySafeStreamReaderForXml : System.IO.StreamReader
    {
        public MySafeStreamReaderForXml(Stream s) : base(s) { }
    }
}
