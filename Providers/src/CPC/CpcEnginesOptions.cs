namespace CPC
{
    /// <summary>
    /// The engines' options and the ini they live in, taken on the first call of
    /// LoadSettingsIfFirstTime.
    /// </summary>
    public static class CpcEnginesOptions
    {
        const string Section = "CpcEnginesOptions";

        public static bool LogEnabled;
        public static Tools.NetIniFile Ini;

        public static void LoadSettingsIfFirstTime(Tools.NetIniFile ini)
        {
            if (Ini != null)
                return;
            Ini = ini;
            LogEnabled = ini.ReadBool(Section, "LogEnabled", LogEnabled);
        }
    }
}
