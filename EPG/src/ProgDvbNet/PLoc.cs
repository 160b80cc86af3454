/*
 * Localization class that loads ProgDVB text files from the application's Localization\ProgDVB
 * folder and resolves strings through a primary map and a default map. It also offers a helper
 * that keeps a label aligned to the left of another control.
 */
using System;
using System.IO;

namespace ProgDvbNet
{
    public class PLoc : CPC.Loc
    {
        public static PLoc P = new PLoc();
        static CPC.Loc g;
        public static new void Init(System.Reflection.Assembly assemblyWithText)
        {
        }

        protected override Stream CreateStreamWithLocalizationText(string name)
        {
            // A name with no extension gets ".txt", so "en" opens "en.txt", while "en.lng" is kept
            // as is.
            if (Path.GetExtension(name) == "")
                name += ".txt";
            var path = Path.Combine(CPC.Helpers.MyFolders.GetApplicationPath().GetPath(), @"Localization\ProgDVB", name);
            // A missing file yields null rather than an exception.
            if (!File.Exists(path))
                return null;
            return new FileStream(path, FileMode.Open, FileAccess.Read);
        }
        public override string GetString(string s)
        {
            string ret;
            // Looks in the loaded map first, then in the default map, which is built on first use.
            // An unknown key comes back as "##" plus the key, so "Ok" shows as "##Ok".
            if (m_Map.TryGetValue(s, out ret)) return ret;
            if (m_DefaultMap == null) InitDefaultMap();
            if (m_DefaultMap.TryGetValue(s, out ret)) return ret;
            return "##" + s;
        }
        /// <summary>
        /// Tag holds the right-hand control, and the handler re-aligns the label whenever auto-size
        /// changes its width.
        /// </summary>
        public static void SetAutoSizeFromRight(System.Windows.Forms.Label label, System.Windows.Forms.Control rightControl, string newText)
        {
            label.Text = newText;
            label.AutoSize = true;
            label.Tag = rightControl;
            label.SizeChanged += OwnerNamelabel1_SizeChanged;
            // Called once directly so the label is placed before any size change occurs.
            OwnerNamelabel1_SizeChanged(label, null);
        }

        private static void OwnerNamelabel1_SizeChanged(object sender, EventArgs e)
        {
            var lb = (System.Windows.Forms.Label)sender;
            var ctrlRight = (System.Windows.Forms.Control)lb.Tag;
            // Puts the label's right edge 5 pixels left of the control. With a control Left of 200
            // and a label Width of 60, Left becomes 135.
            lb.Left = ctrlRight.Left - (lb.Width + 5);
        }
    }
}
