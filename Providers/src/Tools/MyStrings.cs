using System;
using BaseTypes;

namespace Tools
{
    public class MyStrings
    {
        /// <summary>
        /// Text that is not a whole number, or is null, gives 0.
        /// </summary>
        public static int SafeToInt(string s)
        {
            int v;
            if (s != null && int.TryParse(s.Trim(), out v))
                return v;
            return 0;
        }

        /// <summary>
        /// True when the text holds a Hebrew, Arabic or other right-to-left letter.
        /// </summary>
        public static bool IsRTLPresent(string s)
        {
            if (s == null)
                return false;
            foreach (char c in s)
            {
                if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Also true for text in a right-to-left language, whatever letters it holds.
        /// </summary>
        public static bool IsRTLPresent(string s, LanguageID id)
        {
            switch (id.GetLanguageID3())
            {
                case "ara":
                case "heb":
                case "fas":
                case "urd":
                case "yid":
                    return true;
            }
            return IsRTLPresent(s);
        }
    }
}
