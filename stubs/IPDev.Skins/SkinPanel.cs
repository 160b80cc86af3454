// Stand-in for the skinned-controls library: a plain Panel that keeps the skin regions it is given.
using System.Windows.Forms;

namespace IPDev.Skins
{
    public class SkinPanel : Panel
    {
        private SkinRegionCollection m_SkinRegions;

        public SkinPanel()
        {
        }

        public SkinRegionCollection SkinRegions
        {
            get { return m_SkinRegions; }
            set { m_SkinRegions = value; }
        }
    }
}
