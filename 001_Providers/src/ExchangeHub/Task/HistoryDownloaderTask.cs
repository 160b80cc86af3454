namespace ExchangeHub.Task
{
    /// <summary>
    /// Download of the program's version history; the service only sets its language.
    /// </summary>
    public static class HistoryDownloaderTask
    {
        static string s_CultureName = "";

        /// <summary>
        /// The language the history is asked for in (a parent culture name such as "en").
        /// </summary>
        public static string CultureName { get { return s_CultureName; } }

        public static void SetLocalization(string cultureName)
        {
            s_CultureName = cultureName ?? "";
        }
    }
}
