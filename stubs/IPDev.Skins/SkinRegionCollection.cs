using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinRegionCollection
    {
        public SkinRegionCollection(int width, int height) { }
    }
}
