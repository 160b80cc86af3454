using BaseEngine;
using NoPCL;

namespace CPC.Engines
{
    /// <summary>
    /// Finds the host's graph objects by id (EngineWrapper.ProgEngineWrapper.Owner); the host
    /// decides how.
    /// </summary>
    public abstract class ProgEngineWrapperManager
    {
        public static void Init(ProgEngineWrapperManager m)
        {
            EngineWrapper.ProgEngineWrapper.Owner = m;
        }

        public abstract Graph FindGraphByID(GraphID graphID);

        /// <summary>
        /// Runs the action on the host's UI thread (the engines manager's owner decides how).
        /// </summary>
        public void Threads_UIRun(SimpleEventHandler action)
        {
            CpcEnginesManager.Owner.Threads_UIRun(action);
        }
    }
}
