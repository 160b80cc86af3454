using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public interface ISyncController
    {
        void SyncController_BeginInvoke(Delegate method, params object[] args);
        void SyncController_Invoke(Delegate method, params object[] args);
        object SyncController_Invoke2(Delegate method, params object[] args);
    }
}
