using System;
using System.IO;
using System.Windows.Forms;
using EPG.UIForms;
using Tools;

namespace ProgGuide
{
    static class Program
    {
        /// <summary>
        /// Opens the guide window; the first argument, if any, is a guide file to open at start.
        /// Settings live in ProgGuide.ini in the per-user data folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            NetIniFile ini = new NetIniFile(NoPCL.API.Owner.File_FromUri(Path.Combine(GetDataFolder(), "ProgGuide.ini")));
            CommonFunctions.InitEpgStgringsAndLocalizationOfContentCaptions(ini, false);

            string startupFile = args.Length > 0 ? Path.GetFullPath(args[0]) : null;
            Application.Run(new ProgGuideForm(startupFile));
        }

        /// <summary>
        /// The guide's own folder under the user's application-data folder, created on first use.
        /// </summary>
        static string GetDataFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProgGuide");
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
