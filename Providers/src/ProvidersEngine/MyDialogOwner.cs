namespace ProvidersEngine
{
    /// <summary>
    /// The window a providers-engine dialog is shown over; the service has none, so it carries
    /// nothing.
    /// </summary>
    public class MyDialogOwner
    {
    }
}
