using System;
using System.Collections.Generic;

namespace IPDev.Skins
{
    public class SkinTextBox : System.Windows.Forms.TextBox
    {
        public SkinTextBox() { }
    }
}
