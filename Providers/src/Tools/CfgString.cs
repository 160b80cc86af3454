using System;
using System.Globalization;

namespace Tools
{
    /// <summary>
    /// String conversions for configuration files, independent of the user's culture.
    /// </summary>
    public static class CfgString
    {
        public static string ToLower(string s) { return s == null ? null : s.ToLowerInvariant(); }
        public static string ToUpper(string s) { return s == null ? null : s.ToUpperInvariant(); }

        /// <summary>
        /// Accepts a dot or a comma as the decimal separator; text that is not a number gives 0.
        /// </summary>
        public static double ToDouble(string s)
        {
            double d;
            if (s != null && double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }
    }
}
