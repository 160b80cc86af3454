using System;

namespace BaseTypes
{
    public static class Values
    {
        // Indexed by EModulationValues. The long form is what transponder files hold (upper case,
        // e.g. "64QAM", "NBC_8PSK"); the short form is for captions.
        static readonly string[] g_Long = { "AUTO", "QPSK", "16QAM", "32QAM", "64QAM", "128QAM", "256QAM", "NBC_QPSK", "NBC_8PSK", "16APSK", "32APSK" };
        static readonly string[] g_Short = { "Auto", "QPSK", "QAM16", "QAM32", "QAM64", "QAM128", "QAM256", "QPSK S2", "8PSK", "16APSK", "32APSK" };

        public static bool IsDvbS2(EModulationValues m)
        {
            return m == EModulationValues.mNBC_QPSK || m == EModulationValues.mNBC_8PSK || m == EModulationValues.m16APSK || m == EModulationValues.m32APSK;
        }

        public static string ModulationAsString(EModulationValues m, bool shortForm)
        {
            int i = (int)m;
            if (i < 0 || i >= g_Long.Length)
                return "";
            return shortForm ? g_Short[i] : g_Long[i];
        }

        /// <summary>
        /// Reads either form, ignoring case; anything else (a channel name, say) is NotDefined.
        /// </summary>
        public static EModulationValues ModulationFromString(string s)
        {
            s = (s ?? "").Trim();
            for (int i = 0; i < g_Long.Length; i++)
            {
                if (string.Equals(s, g_Long[i], StringComparison.OrdinalIgnoreCase) || string.Equals(s, g_Short[i], StringComparison.OrdinalIgnoreCase))
                    return (EModulationValues)i;
            }
            return EModulationValues.NotDefined;
        }
    }
}
