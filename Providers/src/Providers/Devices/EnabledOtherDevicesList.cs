using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BaseTypes;
using NoPCL;

namespace Providers.Devices
{
    /// <summary>
    /// Devices to start besides those the channel list has channels for (a tuner not scanned
    /// yet). In the new store mode the list is EnabledOtherDevices.txt in the application data
    /// folder: one device a line, its ID in hex as the channel files name it, then its tuner type,
    /// e.g. "00000020 DVB_T".
    /// </summary>
    public static class EnabledOtherDevicesList
    {
        public const string FileName = "EnabledOtherDevices.txt";

        static PclFolder g_Folder;

        /// <summary>
        /// Keeps the list in this folder.
        /// </summary>
        public static void IsNewStoreMode(PclFolder appDataFolder)
        {
            g_Folder = appDataFolder;
        }

        /// <summary>
        /// The listed devices and their tuner types; lines that do not parse are skipped.
        /// </summary>
        public static Dictionary<uint, ETunerTypes> GetDevices()
        {
            Dictionary<uint, ETunerTypes> devices = new Dictionary<uint, ETunerTypes>();
            if (g_Folder == null || !g_Folder.FileExists(FileName))
                return devices;

            PclFile file = g_Folder.OpenFileInfo(FileName);
            using (StreamReader r = new StreamReader(file.OpenExistsStreamForRead()))
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    uint id;
                    ETunerTypes type;
                    if (f.Length == 2 && uint.TryParse(f[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id)
                        && Enum.TryParse(f[1], true, out type))
                        devices[id] = type;
                }
            }
            file.AfterCloseLastStream();
            return devices;
        }
    }
}
