using System;

namespace ProvidersEngine
{
    /// <summary>
    /// Runs calls on the host's main thread. The args are params so a call may pass the delegate
    /// alone.
    /// </summary>
    public interface ISyncController
    {
        void SyncController_BeginInvoke(Delegate method, params object[] args);
        void SyncController_Invoke(Delegate method, params object[] args);
        object SyncController_Invoke2(Delegate method, params object[] args);
    }
}
