using System;
using System.Collections.Generic;
using System.IO;

namespace NoPCL
{
    public abstract class PclFile
    {
        public abstract bool IsExists();
        public abstract void DeleteFile();
        public abstract Stream OpenExistsStreamForRead();
        public abstract void AfterCloseLastStream();
        public abstract DateTime GetWriteDateTime();
        public abstract void WriteAllLinesDef(string[] lines);
    }
}
