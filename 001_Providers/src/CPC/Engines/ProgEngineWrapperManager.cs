using System;
using System.Collections.Generic;
using BaseEngine;
using NoPCL;

namespace CPC.Engines
{
    public class ProgEngineWrapperManager
    {
        public static void Init(ProgEngineWrapperManager m) { throw new NotImplementedException(); }
        public virtual Graph FindGraphByID(GraphID graphID) { throw new NotImplementedException(); }
        public void Threads_UIRun(SimpleEventHandler action) { throw new NotImplementedException(); }
    }
}
