namespace NetSchedulerService
{
    /// <summary>
    /// The service's side of the providers engine's back API.
    /// </summary>
    public class ServiceBackApiImplementation : ProvidersEngine.IBackApi
    {
        internal ServiceBackApiImplementation(EngineAndProvidersManager owner)
        {
        }

        public void BackApi_Log(string s)
        {
            ServiceTools.Log(s);
        }
    }
}
