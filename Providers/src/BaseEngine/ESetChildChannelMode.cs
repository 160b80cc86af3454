namespace BaseEngine
{
    /// <summary>
    /// Normal opens the channel; ApplyDynamicUrlValue re-applies a resolved address to the channel
    /// already open on the graph.
    /// </summary>
    public enum ESetChildChannelMode
    {
        Normal,
        ApplyDynamicUrlValue,
    }
}
