using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class MultiLanguageString : System.Collections.Generic.Dictionary<string, string>
    {
        public MultiLanguageString() { }
        public string GetValue(string lang) { throw new NotImplementedException(); }
        public static explicit operator string (MultiLanguageString s) { throw new NotImplementedException(); }
    }
}
