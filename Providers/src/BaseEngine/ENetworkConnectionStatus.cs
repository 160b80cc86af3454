namespace BaseEngine
{
    /// <summary>
    /// Tuner or stream state of a graph; the engine reports it as an int (OnChangeTunerState).
    /// </summary>
    public enum ENetworkConnectionStatus
    {
        Unknown,
        Connecting,
        Buffering,
        Connected,
        NoSignal,
        Error,
    }
}
