namespace BaseEngine
{
    /// <summary>
    /// Id of an engine graph (one playing or recording pipeline). 0 is no graph: setting a
    /// channel on it makes the engine open a new graph.
    /// </summary>
    public struct GraphID
    {
        public int m_ID;

        public GraphID(int id)
        {
            m_ID = id;
        }

        public bool IsEmpty()
        {
            return m_ID == 0;
        }

        public override string ToString()
        {
            return m_ID.ToString();
        }
    }
}
