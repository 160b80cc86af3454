namespace BaseEngine
{
    /// <summary>
    /// A sub-channel of a stream (another audio or video variant) reached by its own address.
    /// </summary>
    public class SubChannelUrl
    {
    }
}
