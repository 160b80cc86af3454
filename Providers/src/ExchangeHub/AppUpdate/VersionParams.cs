namespace ExchangeHub.AppUpdate
{
    /// <summary>
    /// A newer version of the program, as shown by the new-version notification.
    /// </summary>
    public class VersionParams
    {
    }
}
