using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinPanel : System.Windows.Forms.Panel
    {
        public SkinPanel() { }
        public SkinRegionCollection SkinRegions;
    }
}
