using System;
using System.Collections.Generic;

namespace NetSchedulerService
{
    public class ServiceBackApiImplementation : ProvidersEngine.IBackApi
    {
        internal ServiceBackApiImplementation(EngineAndProvidersManager owner) { }
    }
}
