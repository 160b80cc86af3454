// Stand-in for the skinned-controls library: a plain TextBox.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinTextBox : TextBox
    {
        public SkinTextBox()
        {
        }
    }
}
