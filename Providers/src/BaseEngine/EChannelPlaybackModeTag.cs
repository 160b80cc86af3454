namespace BaseEngine
{
    /// <summary>
    /// How a channel is played; the engine passes it back as an int in OnChangePlaybackMode.
    /// </summary>
    public enum EChannelPlaybackModeTag
    {
        None,
        Live,
        TimeShift,
        Archive,
    }
}
