using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class EpgEvent
    {
        public EpgEvent() { }
        public static string[] g_ContentStringMatrix;
        public DateTime UtcTime;
        public TimeSpan Duration;
        public DateTime UtcEndTime { get { throw new NotImplementedException(); } }
        public int ParentControl;
        public bool IsCrypted;
        public Dictionary<uint, EpgEventText> Strings;
        public void SetAdditionDescriptorFlag() { throw new NotImplementedException(); }
        public EpgEventText GetDefaultEpgText(LanguageID id) { throw new NotImplementedException(); }
        public EpgEventText GetDefaultEpgText(LanguageID id, ref LanguageID foundLanguage) { throw new NotImplementedException(); }
        public string GetDefaultCaption(LanguageID id) { throw new NotImplementedException(); }
        public bool IsContentPresent { get { throw new NotImplementedException(); } }
        public string GetContentAsString(LanguageID id) { throw new NotImplementedException(); }
    }
}
