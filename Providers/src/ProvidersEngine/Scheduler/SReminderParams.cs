namespace ProvidersEngine.Scheduler
{
    /// <summary>
    /// A reminder the scheduler shows when it falls due (the service shows none).
    /// </summary>
    public class SReminderParams
    {
    }
}
