using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinSpliter : System.Windows.Forms.Splitter
    {
        public SkinSpliter() { }
        public SkinRegionCollection SkinRegions;
    }
}
