using System;
using System.Collections.Generic;

namespace NoPCL
{
    public abstract class API
    {
        public static API Owner;
        public abstract System.Collections.IComparer GetCaseInsensitiveComparer();
        public abstract PclFolder Folder_FromPath(string path);
        public abstract PclFile File_FromUri(string uri);
    }
}
