namespace BaseEngineCP
{
    /// <summary>
    /// Record state reported by the engine. RecordStopedFromEngine: the engine ended the recording
    /// itself (its duration ran out); Finished: it ended on the host's request.
    /// </summary>
    public enum ERecordUpdateType
    {
        Started,
        Progress,
        RecordStopedFromEngine,
        Finished,
        Error,
    }
}
