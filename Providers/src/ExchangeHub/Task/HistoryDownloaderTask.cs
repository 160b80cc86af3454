namespace ExchangeHub.Task
{
    /// <summary>
    /// Download of the program's version history. Nothing here reaches the network, so the
    /// language it would be asked in is not kept.
    /// </summary>
    public static class HistoryDownloaderTask
    {
        public static void SetLocalization(string cultureName)
        {
        }
    }
}
