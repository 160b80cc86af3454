using System.Reflection;
using NoPCL;

namespace CPC.Helpers
{
    /// <summary>
    /// Folders of the engines; the host names its data folder through uiGetAppDataFolder.
    /// </summary>
    public static class MyFolders
    {
        public static event GetAppDataFolderHandler uiGetAppDataFolder;

        /// <summary>
        /// The "Logs" folder in the host's data folder; null when the host gives no data folder.
        /// </summary>
        public static PclFolder GetLogsPath()
        {
            GetAppDataFolderHandler h = uiGetAppDataFolder;
            Assembly entry = Assembly.GetEntryAssembly();
            PclFolder data = h == null ? null : h(entry == null ? "" : entry.GetName().Name);
            return data == null ? null : data.OpenOrCreateFolder("Logs");
        }
    }
}
