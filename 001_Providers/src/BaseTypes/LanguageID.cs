using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct LanguageID
    {
        public LanguageID(uint id) { throw new NotImplementedException(); }
        public uint UIntValue;
        public void SetLanguageID3(string id3) { throw new NotImplementedException(); }
        public string GetLanguageID3() { throw new NotImplementedException(); }
        public bool Compare(LanguageID other) { throw new NotImplementedException(); }
        public string GetName() { throw new NotImplementedException(); }
        public string GetName(int param) { throw new NotImplementedException(); }
        public static LanguageID Default() { throw new NotImplementedException(); }
        public static LanguageID From2Chars(string s) { throw new NotImplementedException(); }
    }
}
