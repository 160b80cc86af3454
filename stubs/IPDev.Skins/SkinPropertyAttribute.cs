using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinPropertyAttribute : System.Attribute
    {
        public SkinPropertyAttribute(bool visible) { }
    }
}
