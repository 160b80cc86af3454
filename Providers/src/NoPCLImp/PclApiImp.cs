using System;
using System.Collections;

namespace NoPCLImp
{
    /// <summary>
    /// NoPCL.API over the local file system.
    /// </summary>
    public class PclApiImp : NoPCL.API
    {
        public override IComparer GetCaseInsensitiveComparer() { return CaseInsensitiveComparer.DefaultInvariant; }
        public override NoPCL.PclFolder Folder_FromPath(string path) { return new PclFolderImp(path); }

        /// <summary>
        /// Takes a file: URI or a plain path.
        /// </summary>
        public override NoPCL.PclFile File_FromUri(string uri)
        {
            Uri u;
            if (Uri.TryCreate(uri, UriKind.Absolute, out u) && u.IsFile)
                return new PclFileImp(u.LocalPath);
            return new PclFileImp(uri);
        }
    }
}
