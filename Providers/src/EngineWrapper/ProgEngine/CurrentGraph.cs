using BaseEngine;
using BaseEngineCP;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// The graph of the last channel set (MeldaTraEngineCPC.Engine_SetChannel).
    /// </summary>
    public static class CurrentGraph
    {
        public static GraphID m_ID;

        /// <summary>
        /// The channel the engine plays on the current graph, or null when none.
        /// </summary>
        public static Channel GetCurrentChannel()
        {
            if (m_ID.IsEmpty())
                return null;
            return JniTextConvertor.JniToChannel(IEnginePlatformApi.g_EnginePlatformApi.EnAPI_Graph_GetChannel(m_ID));
        }
    }
}
