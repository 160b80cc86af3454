using System;

namespace ProvidersEngine
{
    /// <summary>
    /// What the providers engine asks of the application that hosts it.
    /// </summary>
    public interface IBackApi
    {
        /// <summary>
        /// Writes a line to the application's log.
        /// </summary>
        void BackApi_Log(string s);
    }
}
