namespace BaseEngine
{
    /// <summary>
    /// Signal figures of a graph; -1 means not known.
    /// </summary>
    public class SignalInfo
    {
        public int m_bSignalLockedOrMinus;
        public int m_bSignalPresentOrMinus;
        public int m_QualityOrMinus;
    }
}
