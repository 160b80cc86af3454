using BaseEngine;
using BaseEngineCP;

namespace CPC.Engines
{
    public static class Main
    {
        public static PlaybackEnginesManager Engines = new PlaybackEnginesManager();

        /// <summary>
        /// Makes a playback engine of the given type through the owner unless one of that type is
        /// already current. A refusal is logged and leaves the current engine as it was.
        /// </summary>
        public static void CreatePlaybackWayEngineIfNeedHelper(EPlaybackEngineType type)
        {
            if (Engines.Current != null && Engines.CurrentType == type)
                return;
            string error = "";
            IBaseEngine en = CpcEnginesManager.Owner.Engines_CreatePlaybackEngine(new GraphID(), type, ref error);
            if (en == null)
            {
                Log.WriteLine("Playback engine " + type + " not created: " + error);
                return;
            }
            Engines.Current = en;
            Engines.CurrentType = type;
        }
    }
}
