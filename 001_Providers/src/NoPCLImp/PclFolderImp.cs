using System;
using System.Collections.Generic;

namespace NoPCLImp
{
    public class PclFolderImp : NoPCL.PclFolder
    {
        public PclFolderImp(string path) { }
        public override NoPCL.PclFile OpenFileInfo(string shortName) { throw new NotImplementedException(); }
        public override string[] GetShortFileNames(string mask) { throw new NotImplementedException(); }
        public override NoPCL.PclFolder OpenOrCreateFolder(string name) { throw new NotImplementedException(); }
        public override NoPCL.PclFolder OpenDirInfo(string name) { throw new NotImplementedException(); }
        public override string GetPath() { throw new NotImplementedException(); }
        public override bool DirectoryExists() { throw new NotImplementedException(); }
        public override bool FileExists(string shortName) { throw new NotImplementedException(); }
    }
}
