/*
 * A folder for portable code. Files and sub-folders are opened by a short name relative to it, and
 * existence checks cover both the folder and its files.
 */
using System;
using System.Collections.Generic;

namespace NoPCL
{
    public abstract class PclFolder
    {
        public abstract PclFile OpenFileInfo(string shortName);
        public abstract string[] GetShortFileNames(string mask);
        public abstract PclFolder OpenOrCreateFolder(string name);
        public abstract PclFolder OpenDirInfo(string name);
        public abstract string GetPath();
        public abstract bool DirectoryExists();
        public abstract bool FileExists(string shortName);
    }
}
