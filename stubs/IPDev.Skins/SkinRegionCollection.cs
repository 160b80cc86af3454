// Stand-in for the skinned-controls library: the skin regions of a control. No skin is loaded
// here, so it only keeps the design size of the control it belongs to.
using System.Drawing;

namespace IPDev.Skins
{
    public class SkinRegionCollection
    {
        private Size m_DesignSize;

        public SkinRegionCollection(int width, int height)
        {
            m_DesignSize = new Size(width, height);
        }
    }
}
