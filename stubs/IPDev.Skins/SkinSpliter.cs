// Stand-in for the skinned-controls library: a plain Splitter that keeps the skin regions it is given.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinSpliter : Splitter
    {
        public SkinSpliter()
        {
        }

        public SkinRegionCollection SkinRegions { get; set; }
    }
}
