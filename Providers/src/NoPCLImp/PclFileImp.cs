/*
 * PclFile over one System.IO path. Each call opens or checks the file afresh, and no handle is
 * held between calls.
 */
using System;
using System.IO;

namespace NoPCLImp
{
    public class PclFileImp : NoPCL.PclFile
    {
        readonly string m_Path;

        public PclFileImp(string path) { m_Path = path; }

        public override bool IsExists() { return File.Exists(m_Path); }
        public override void DeleteFile() { File.Delete(m_Path); }
        /// <summary>
        /// FileShare.ReadWrite lets the file be read while another stream is still writing to it.
        /// </summary>
        public override Stream OpenExistsStreamForRead() { return new FileStream(m_Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); }
        /// <summary>
        /// FileMode.Create truncates an existing file. Other streams may still read it while it is
        /// written.
        /// </summary>
        public override Stream OpenStreamForWrite() { return new FileStream(m_Path, FileMode.Create, FileAccess.Write, FileShare.Read); }
        public override void AfterCloseLastStream() { }
        /// <summary>
        /// Returns UTC, not local time.
        /// </summary>
        public override DateTime GetWriteDateTime() { return File.GetLastWriteTimeUtc(m_Path); }
        public override void WriteAllLinesDef(string[] lines) { File.WriteAllLines(m_Path, lines); }
        public override string GetPath() { return m_Path; }
    }
}
