namespace BaseEngineCP
{
    /// <summary>
    /// What to do once a recording is over; given to the engine as an int at record start and
    /// reported back with the record state.
    /// </summary>
    public enum ESchedulerCommand
    {
        None,
        PowerOff,
        StandBy,
        Hibernate,
    }
}
