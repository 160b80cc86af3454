using System;
using System.Collections.Generic;

namespace ExchangeHub.Task
{
    public static class HistoryDownloaderTask
    {
        public static void SetLocalization(string cultureName) { throw new NotImplementedException(); }
    }
}
