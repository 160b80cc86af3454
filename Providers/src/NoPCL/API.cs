using System;
using System.Collections.Generic;

namespace NoPCL
{
    /// <summary>
    /// Platform services the portable code reaches through one static instance. Owner starts as the
    /// desktop implementation over System.IO.
    /// </summary>
    public abstract class API
    {
        public static API Owner = new NoPCLImp.PclApiImp();
        public abstract System.Collections.IComparer GetCaseInsensitiveComparer();
        public abstract PclFolder Folder_FromPath(string path);
        public abstract PclFile File_FromUri(string uri);
    }
}
