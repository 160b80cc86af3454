using System;
using BaseEngineCP;

namespace BaseEngine
{
    /// <summary>
    /// Host-side handle of an engine graph; every question goes to the engine.
    /// </summary>
    public class Graph
    {
        public GraphID m_ID;

        public Graph(GraphID id)
        {
            m_ID = id;
        }

        /// <summary>
        /// A recording running in this graph, or null when the graph records nothing.
        /// </summary>
        public RecordProcessID? IsAnyRecordingInGraph()
        {
            IntPtr rec = IEnginePlatformApi.g_EnginePlatformApi.EnAPI_Graph_GetObject(m_ID, IEnginePlatformApi.EObjectType.AnyRecordID);
            if (rec == IntPtr.Zero)
                return null;
            return new RecordProcessID(m_ID, (int)rec);
        }

        public void Close()
        {
            IEnginePlatformApi.g_EnginePlatformApi.EnAPI_Graph_Close(m_ID);
        }
    }
}
