using System;
using System.Collections.Generic;

namespace EPG.UIForms
{
    public class InfoForm : System.Windows.Forms.Form
    {
        public InfoForm() { }
        public EPG.Data.EpgDataStorage m_EpgStorage;
        public string m_FileName;
        public EPG.Data.XmlInfo m_XmlInfo;
    }
}
