using System;

namespace Tools
{
    /// <summary>
    /// Writes time-stamped lines to the trace output.
    /// </summary>
    public class LogFile
    {
        public void WriteLine(string s)
        {
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + s);
        }
    }
}
