using System;
using System.IO;

namespace Tools
{
    /// <summary>
    /// Appends time-stamped lines to a text file, or to the trace output when it has no file.
    /// </summary>
    public class LogFile
    {
        readonly string m_FileName;

        public LogFile(string fileNameOrNull) { m_FileName = fileNameOrNull; }

        public void WriteLine(string s)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + s;
            if (string.IsNullOrEmpty(m_FileName))
            {
                System.Diagnostics.Trace.WriteLine(line);
                return;
            }
            lock (this)
            {
                File.AppendAllText(m_FileName, line + Environment.NewLine);
            }
        }
    }
}
