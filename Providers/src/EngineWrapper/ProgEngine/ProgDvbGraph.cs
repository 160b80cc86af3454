using BaseEngine;
using BaseEngineCP;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// A graph the playback engine opened, with the host's player that shows it.
    /// </summary>
    public class ProgDvbGraph : BaseEngine.Graph
    {
        public IUIPlayerForProgEngineManager _UIPlayerForProgEngineManager;

        public ProgDvbGraph(GraphID id) : base(id)
        {
        }
    }
}
