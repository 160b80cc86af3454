using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class EpgEventText
    {
        public EpgEventText(string caption, string description) { }
        public EpgEventText(string caption, string description, string additionDescription) { }
        public string Caption;
        public string Description;
    }
}
