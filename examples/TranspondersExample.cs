/*
 * Builds by hand a bundled and a user Transponders folder for DVB-S, cable, terrestrial, ATSC and
 * IPTV, then drives MuxTablesManager over them and prints each result. Run writes the bundled
 * files and sets PEMain.st with both roots. Browse must run afterwards, because it creates
 * MuxTablesManager._m, which reads those roots. Browse lists and looks up the lists, loads each
 * one through Show and Load, and saves edited copies that later loads pick up. It then reads the
 * bundled DVB-S list with the original forced and checks that Refresh notices a list added to the
 * user folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseTypes;
using Providers;
using Providers.Satellite;
using Providers.Satellite.TranspondersBase;

namespace Example
{
    /// <summary>
    /// Transponder lists as a scanning screen uses them: a bundled and a user Transponders folder
    /// are made by hand, then the lists are browsed, loaded, saved and loaded again.
    /// </summary>
    static class TranspondersExample
    {
        public static void Run(string folder)
        {
            string app = Path.Combine(folder, "app", "Transponders");
            // DVB-S: one .ini per satellite, plus all.list naming more satellites and holding their
            // rows; a satellite's rows come from whichever of the two files is newer.
            Write(app, "all.list", "[List]", "0130=Hot Bird 13.0E", "0192=Astra (all.list)", "[0130]", "0=1", "1=10719,V,27500,56");
            // all.list is dated an hour back, so 0192.ini is the newer file and Astra's rows come
            // from it. The lookup below uses 0192.ini's name, "Astra 19.2E", not the one in
            // all.list.
            File.SetLastWriteTimeUtc(Path.Combine(app, "all.list"), DateTime.UtcNow.AddHours(-1));
            Write(app, "0192.ini", "[SATTYPE]", "1=0192", "2=Astra 19.2E", "[DVB]", "0=2", "1=11229,V,22000,23,NBC_8PSK,p:on,r:35", "2=11778,V,27500,34");
            // Cable rows are grouped under region and city lines, and the lookup joins the two as
            // "Norway - Oslo". The block also holds a row with frequency 0 and a blank line before
            // the next region.
            Write(Path.Combine(app, "CabFiles"), "all.list", "region:Norway", "city:Oslo", "346000,6900,64QAM", "0,6900,64QAM", "", "region:Sweden", "354000,6875,256QAM");
            Write(Path.Combine(app, "TerFiles"), "all.list", "region:UK", "city:London", "474000,8,Ch21", "682000,7,Ch47");
            // The ATSC list has a region but no city line, and it is looked up as "USA".
            Write(Path.Combine(app, "ATSC"), "list.txt", "region:USA", "57028,5381,64QAM");
            Write(Path.Combine(app, "IPTV"), "News - World.m3u", "#EXTM3U", "#EXTINF:-1 group-title=\"News, World\",World News", "http://example.invalid/news.ts");
            // A local-copy file placed next to the IPTV list of the same base name.
            Write(Path.Combine(app, "IPTV"), "News - World.localcopy.m3u", "#EXTM3U");

            // The application root holds the bundled lists. The data path is the user folder that
            // saves go to and that the Refresh check writes into.
            PEMain.st = new PEMain { InitParameters = new ProvidersEngine.InitParameters {
                ApplicationRootPath = NoPCL.API.Owner.Folder_FromPath(Path.Combine(folder, "app")),
                ApplicationDataPath = NoPCL.API.Owner.Folder_FromPath(Path.Combine(folder, "user")) } };
            Browse(folder);
        }

        // Mono builds MuxTablesManager._m when it compiles the first method naming the class, and
        // that instance reads PEMain.st; so the class is named only here, after PEMain.st is set.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void Browse(string folder)
        {
            // Creates the manager and stores it as the shared instance in one step.
            MuxTablesManager m = MuxTablesManager._m = new MuxTablesManager();

            List<int> positions;
            Console.WriteLine("Satellites: " + string.Join(" | ", m.GetSatNames(ETunerTypes.DVB_S, out positions)));
            // 192 is the position the 0192 files describe.
            Console.WriteLine("GetSatelliteName(192): " + m.GetSatelliteName(192, true));
            foreach (ETunerTypes t in new[] { ETunerTypes.DVB_C, ETunerTypes.DVB_T, ETunerTypes.ATSC, ETunerTypes.IPTV })
                Console.WriteLine(t + " lists: " + string.Join(" | ", m.GetSatNames(t, out positions)));

            CTransponderListID astra = m.GetUriBySatelliteName(ETunerTypes.DVB_S, "Astra 19.2E");
            CTransponderListID oslo = m.GetUriBySatelliteName(ETunerTypes.DVB_C, "Norway - Oslo");
            CTransponderListID london = m.GetUriBySatelliteName(ETunerTypes.DVB_T, "UK - London");
            CTransponderListID news = m.GetUriBySatelliteName(ETunerTypes.IPTV, "News - World");
            CTransponderListID usa = m.GetUriBySatelliteName(ETunerTypes.ATSC, "USA");
            Console.WriteLine("ids: " + astra.GetIDForTransponderListsBase() + ", " + oslo.GetIDForTransponderListsBase() + ", " + london.GetIDForTransponderListsBase() + ", " + news.GetIDForTransponderListsBase()
                + "; caption of ~News##World##: " + m.GetCaptionByUri(ETunerTypes.IPTV, "~News##World##"));

            // An IPTV list is read through the provider of the device that scans it.
            DeviceID iptvDevice = new DeviceID(0x100);
            // Registers a provider for iptvDevice bound to the news list. Every Show and Load
            // passes this device.
            ProvidersManager._m.AddProvider(new CustomListProvider { m_DeviceID = iptvDevice, m_Caption = "IPTV", m_TransponderListID = news });

            Show(m, astra, iptvDevice, false);
            Show(m, oslo, iptvDevice, false);
            Show(m, london, iptvDevice, false);
            Show(m, usa, iptvDevice, false);
            Show(m, news, iptvDevice, false);

            // Save shortened or changed lists into the user folder and read them back.
            List<TransponderInfo> l = Load(m, astra, iptvDevice, false);
            // Drops Astra's second row before saving the shortened list under the same ID.
            l.RemoveAt(1);
            m.SaveTranspondersList(l, astra);
            l = Load(m, london, iptvDevice, false);
            l[0].m_ChName = "Ch22";
            l[0].m_Frequency = 482000;
            m.SaveTranspondersList(l, london);
            l = Load(m, news, iptvDevice, false);
            l.Add(new TransponderInfo { m_ChName = "Weather", m_Url = "http://example.invalid/weather.ts" });
            m.SaveTranspondersList(l, news);
            Console.WriteLine("after save:");
            Show(m, astra, iptvDevice, false);
            Show(m, london, iptvDevice, false);
            Show(m, news, iptvDevice, false);
            Console.WriteLine("original forced:");
            // With the original forced, the bundled Astra list is read in place of the saved copy.
            Show(m, astra, iptvDevice, true);
            // A list added to the user folder shows after Refresh.
            Write(Path.Combine(folder, "user", "Transponders", "IPTV"), "Sport.m3u8", "#EXTM3U");
            // Operands are evaluated left to right, so the first count is taken before
            // RefreshCount calls Refresh.
            Console.WriteLine("IPTV lists before / after Refresh: " + m.GetListByType(ETunerTypes.IPTV).Count + " / " + RefreshCount(m));
            // Removing the root folder from the joined paths leaves them relative to it.
            Console.WriteLine("user folder: " + string.Join(", ", Directory.GetFiles(Path.Combine(folder, "user", "Transponders"), "*", SearchOption.AllDirectories)).Replace(folder, ""));
        }

        static int RefreshCount(MuxTablesManager m)
        {
            m.Refresh();
            return m.GetListByType(ETunerTypes.IPTV).Count;
        }

        static List<TransponderInfo> Load(MuxTablesManager m, CTransponderListID id, DeviceID dev, bool original)
        {
            // Starts from an empty result list that LoadTranspondersList fills in p.m_ResultList.
            LoadTranspondersListParams p = new LoadTranspondersListParams(dev, id, new List<TransponderInfo>());
            p.m_bForceOrigenal = original;
            m.LoadTranspondersList(p);
            return p.m_ResultList;
        }

        static void Show(MuxTablesManager m, CTransponderListID id, DeviceID dev, bool original)
        {
            List<string> s = new List<string>();
            foreach (TransponderInfo tp in Load(m, id, dev, original))
            {
                // DVB-S adds FEC, modulation, pilot and roll-off. IPTV puts the channel name
                // first, since the caption alone does not name the stream.
                string text = ListInfo.GetTransponderCaption(tp, true, id.Type);
                if (id.Type == ETunerTypes.DVB_S)
                    text += string.Format(" {0} {1} {2} {3}", tp.m_DvbModulationPack.FEC, tp.m_DvbModulationPack.Modulation, tp.m_DvbModulationPack.Pilot, tp.m_DvbModulationPack.RollOff);
                if (id.Type == ETunerTypes.IPTV)
                    text = tp.m_ChName + " = " + text;
                s.Add(text);
            }
            Console.WriteLine("  " + id.Type + " " + id.GetIDForTransponderListsBase() + ": " + string.Join("; ", s));
        }

        static void Write(string dir, string name, params string[] lines)
        {
            // The directory is created first. WriteAllLines replaces any file already there.
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, name), lines);
        }
    }
}
