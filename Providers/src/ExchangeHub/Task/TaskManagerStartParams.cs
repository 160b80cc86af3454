namespace ExchangeHub.Task
{
    /// <summary>
    /// What TaskManager.Start is given; the service starts it with the defaults.
    /// </summary>
    public class TaskManagerStartParams
    {
    }
}
