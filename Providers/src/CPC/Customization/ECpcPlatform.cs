namespace CPC.Customization
{
    /// <summary>
    /// Platform the program runs on; Windows (the desktop) is the default.
    /// </summary>
    public enum ECpcPlatform
    {
        Windows,
        Windows_UWP_Win,
        Windows_UWP_XBOX,
    }
}
