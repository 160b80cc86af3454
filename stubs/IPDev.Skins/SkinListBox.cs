using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinListBox : System.Windows.Forms.ListBox
    {
        public SkinListBox() { }
    }
}
