// Stand-in for the skinned-controls library: a plain ListBox.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinListBox : ListBox
    {
        public SkinListBox()
        {
        }
    }
}
