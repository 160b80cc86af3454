using System;
using System.Collections.Generic;

namespace EPG.UIForms
{
    public class EpgSettingsForm : System.Windows.Forms.Form
    {
        public EpgSettingsForm() { }
        public EpgFormSettings Settings;
    }
}
