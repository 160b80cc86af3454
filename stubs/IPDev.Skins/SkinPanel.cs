// Stand-in for the skinned-controls library: a plain Panel that keeps the skin regions it is given.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinPanel : Panel
    {
        public SkinPanel()
        {
        }

        public SkinRegionCollection SkinRegions { get; set; }
    }
}
