namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// How the engine decodes a kind of video: its own software decoder or the system's.
    /// </summary>
    public class PlaybackWay
    {
        public enum EWay
        {
            Software,
            MediaCodec,
        }
    }
}
