using BaseEngineCP;

namespace CPC.Engines
{
    /// <summary>
    /// The playback engine in use (Main.Engines) and its type.
    /// </summary>
    public class PlaybackEnginesManager
    {
        public static bool _bBackAfterExternalPlayer;

        public IBaseEngine Current;
        public EPlaybackEngineType CurrentType;
    }
}
