using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinUserControl : System.Windows.Forms.UserControl
    {
        public SkinUserControl() { }
    }
}
