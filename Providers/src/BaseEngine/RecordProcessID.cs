using BaseEngineCP;

namespace BaseEngine
{
    /// <summary>
    /// One recording: the graph it records from and the record id the engine gave it.
    /// EnAPI_Record_ThStart answers the record id as decimal text (null when it could not start);
    /// TryParse turns that answer into the id the engine later reports in OnUpdateRecordState.
    /// </summary>
    public struct RecordProcessID
    {
        public GraphID m_GraphID;
        public int m_RecordID;

        public RecordProcessID(GraphID graphID, int recordID)
        {
            m_GraphID = graphID;
            m_RecordID = recordID;
        }

        public GraphID GetGraphID()
        {
            return m_GraphID;
        }

        public static bool TryParse(GraphID graphID, string recordStartAnswer, out RecordProcessID id)
        {
            int rec;
            bool ok = int.TryParse(recordStartAnswer, out rec) && rec > 0;
            id = new RecordProcessID(graphID, ok ? rec : 0);
            return ok;
        }

        /// <summary>
        /// Asks the engine for its graphs and whether any of them records.
        /// </summary>
        public static bool IsAnyRecording()
        {
            string graphs = IEnginePlatformApi.g_EnginePlatformApi.EnAPI_GraphsGetList();
            foreach (string s in (graphs ?? "").Split(','))
            {
                int id;
                if (int.TryParse(s, out id) && new Graph(new GraphID(id)).IsAnyRecordingInGraph() != null)
                    return true;
            }
            return false;
        }
    }
}
