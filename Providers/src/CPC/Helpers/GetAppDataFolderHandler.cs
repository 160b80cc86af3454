/*
 * Maps the entry assembly's name to the host's data folder, for MyFolders.
 */
using NoPCL;

namespace CPC.Helpers
{
    public delegate PclFolder GetAppDataFolderHandler(string appFolderName);
}
