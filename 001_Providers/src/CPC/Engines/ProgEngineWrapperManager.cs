using System.Collections.Generic;
using BaseEngine;
using NoPCL;

namespace CPC.Engines
{
    /// <summary>
    /// Finds the host's graph objects by id (EngineWrapper.ProgEngineWrapper.Owner). The graphs the
    /// playback engine opens are added here; a host may look them up its own way instead.
    /// </summary>
    public class ProgEngineWrapperManager
    {
        Dictionary<int, Graph> m_Graphs = new Dictionary<int, Graph>();

        public static void Init(ProgEngineWrapperManager m)
        {
            EngineWrapper.ProgEngineWrapper.Owner = m;
        }

        public virtual Graph FindGraphByID(GraphID graphID)
        {
            Graph gr;
            lock (m_Graphs)
                return m_Graphs.TryGetValue(graphID.m_ID, out gr) ? gr : null;
        }

        public void AddGraph(Graph gr)
        {
            lock (m_Graphs)
                m_Graphs[gr.m_ID.m_ID] = gr;
        }

        public void RemoveGraph(GraphID graphID)
        {
            lock (m_Graphs)
                m_Graphs.Remove(graphID.m_ID);
        }

        /// <summary>
        /// Runs the action on the host's UI thread (the engines manager's owner decides how).
        /// </summary>
        public void Threads_UIRun(SimpleEventHandler action)
        {
            CpcEnginesManager.Owner.Threads_UIRun(action);
        }
    }
}
