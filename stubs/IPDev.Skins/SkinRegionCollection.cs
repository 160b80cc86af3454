// Stand-in for the skinned-controls library: the skin regions of a control. No skin is loaded
// here, so it holds nothing.
namespace IPDev.Skins
{
    public class SkinRegionCollection
    {
        public SkinRegionCollection(int width, int height)
        {
        }
    }
}
