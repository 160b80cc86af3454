using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EPG.UI;
using EPG.UIForms;
using ProgGuide;

namespace Tests.GuideUI
{
    /// <summary>
    /// A temp folder with the guide's ini and small guide files, and the window started on it the
    /// way Program.Main starts it.
    /// </summary>
    class GuideFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "guideui-" + Guid.NewGuid().ToString("N"));
        public readonly DateTime Start;

        public GuideFixture()
        {
            Directory.CreateDirectory(Dir);
            DateTime now = DateTime.UtcNow;
            Start = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0, DateTimeKind.Utc).AddHours(-2);
            InitStrings();
        }

        public string IniPath { get { return Path.Combine(Dir, "ProgGuide.ini"); } }

        /// <summary>
        /// The start's ini and string set-up; the content captions start over from EpgEvent's
        /// own names each time.
        /// </summary>
        public void InitStrings()
        {
            BaseTypes.EpgEvent.g_ContentStringMatrix = null;
            CommonFunctions.InitEpgStgringsAndLocalizationOfContentCaptions(new Tools.NetIniFile(NoPCL.API.Owner.File_FromUri(IniPath)), false);
            // The runner loads a shadow copy of the exe; the presets stay in the build folder.
            RParams.Init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GuideStyles.txt"));
        }

        /// <summary>
        /// Two channels, Alpha and Beta, six one-hour programmes each from two hours ago, titles
        /// and descriptions in English and German.
        /// </summary>
        public string WriteXmlTv(string name)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<tv generator-info-name=\"fixture\">");
            sb.AppendLine("<channel id=\"a\"><display-name>Alpha</display-name></channel>");
            sb.AppendLine("<channel id=\"b\"><display-name>Beta</display-name></channel>");
            foreach (string ch in new[] { "Alpha", "Beta" })
                for (int i = 0; i < 6; i++)
                {
                    sb.AppendFormat("<programme start=\"{0:yyyyMMddHHmmss} +0000\" stop=\"{1:yyyyMMddHHmmss} +0000\" channel=\"{2}\">",
                        Start.AddHours(i), Start.AddHours(i + 1), ch.Substring(0, 1).ToLower());
                    sb.AppendFormat("<title lang=\"en\">{0} show {1}</title><title lang=\"de\">{0} Sendung {1}</title>", ch, i);
                    sb.AppendFormat("<desc lang=\"en\">{0} Sport and weather {1}</desc><desc lang=\"de\">{0} Wetter {1}</desc>", ch, i);
                    sb.AppendLine("</programme>");
                }
            sb.AppendLine("</tv>");
            return WriteFile(name, sb.ToString());
        }

        public string WriteFile(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }
    }

    /// <summary>
    /// The program's window, with what a user sees and clicks reachable from a test.
    /// </summary>
    class TestGuideForm : ProgGuideForm
    {
        public TestGuideForm(string startupFile) : base(startupFile)
        {
            Show();
            Pump(() => EpgRender != null);
        }

        public BaseEpgRender Render { get { return EpgRender; } }
        public string FileName { get { return m_FileName; } }
        public EPG.Data.XmlInfo XmlInfo { get { return m_XmlInfo; } }
        public EpgFormSettings Settings { get { return Field<EpgFormSettings>("Settings"); } }

        public T Field<T>(string name)
        {
            return (T)typeof(BaseEpgForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
        }

        public void Call(string handler, EventArgs e = null)
        {
            typeof(BaseEpgForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, new object[] { null, e ?? EventArgs.Empty });
        }

        public void Switch(ERender r)
        {
            ChangeRenderType(r);
        }

        public void Drop(string file)
        {
            OnDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        public List<string> ChannelCaptions()
        {
            List<string> res = new List<string>();
            foreach (EPG.Data.EpgChannel c in Render.GetEpgChannelList())
                res.Add(c.OrigenalChannel.m_Caption);
            return res;
        }

        public BaseTypes.ChannelID ChannelID(string caption)
        {
            foreach (EPG.Data.EpgChannel c in Render.GetEpgChannelList())
                if (c.OrigenalChannel.m_Caption == caption)
                    return c.OrigenalChannel.m_ID;
            throw new ArgumentException(caption);
        }

        /// <summary>
        /// Runs the window's messages until the condition holds (at most 10 s).
        /// </summary>
        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Application.DoEvents();
        }
    }
}
