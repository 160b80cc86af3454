/*
 * PclFolder over one System.IO directory path. Files and sub-folders are addressed by combining
 * that path with a short name, and only OpenOrCreateFolder creates anything on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace NoPCLImp
{
    public class PclFolderImp : NoPCL.PclFolder
    {
        readonly string m_Path;

        public PclFolderImp(string path) { m_Path = path; }

        public override NoPCL.PclFile OpenFileInfo(string shortName) { return new PclFileImp(Path.Combine(m_Path, shortName)); }

        /// <summary>
        /// A missing folder has no files. Names come back sorted, so every platform lists them in
        /// the same order.
        /// </summary>
        public override string[] GetShortFileNames(string mask)
        {
            if (!Directory.Exists(m_Path))
                return new string[0];
            // The mask uses Directory.GetFiles wildcards. Full paths come back and are cut to bare
            // names in the loop below.
            string[] names = Directory.GetFiles(m_Path, mask);
            for (int i = 0; i < names.Length; i++)
                names[i] = Path.GetFileName(names[i]);
            // Ordinal order that ignores case, so "b.txt" and "A.txt" come back as "A.txt",
            // "b.txt".
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            return names;
        }

        public override NoPCL.PclFolder OpenOrCreateFolder(string name)
        {
            PclFolderImp f = new PclFolderImp(Path.Combine(m_Path, name));
            // CreateDirectory does nothing when the folder already exists, so this call is safe to
            // repeat.
            Directory.CreateDirectory(f.m_Path);
            return f;
        }

        /// <summary>
        /// Unlike OpenOrCreateFolder, this does not create the folder. DirectoryExists tells
        /// whether it is there.
        /// </summary>
        public override NoPCL.PclFolder OpenDirInfo(string name) { return new PclFolderImp(Path.Combine(m_Path, name)); }
        public override string GetPath() { return m_Path; }
        public override bool DirectoryExists() { return Directory.Exists(m_Path); }
        public override bool FileExists(string shortName) { return File.Exists(Path.Combine(m_Path, shortName)); }
    }
}
