// Stand-in for the skinned-controls library: a plain UserControl, drawn by WinForms itself.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinUserControl : UserControl
    {
        public SkinUserControl()
        {
        }
    }
}
