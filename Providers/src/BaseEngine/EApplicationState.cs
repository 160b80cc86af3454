namespace BaseEngine
{
    /// <summary>
    /// State of the host application, told to the engine through EnAPI_Engine_OnAppState.
    /// </summary>
    public enum EApplicationState
    {
        Foreground,
        Background,
        Closing,
    }
}
