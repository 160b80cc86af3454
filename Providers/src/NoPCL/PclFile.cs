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
        /// <summary>
        /// Creates the file, or empties it when it exists.
        /// </summary>
        public abstract Stream OpenStreamForWrite();
        /// <summary>
        /// Called after the last stream of the file is closed, for platforms that hold the file open.
        /// </summary>
        public abstract void AfterCloseLastStream();
        public abstract DateTime GetWriteDateTime();
        public abstract void WriteAllLinesDef(string[] lines);
        public abstract string GetPath();
    }
}
