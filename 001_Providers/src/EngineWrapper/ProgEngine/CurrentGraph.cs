using System;
using System.Collections.Generic;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    public static class CurrentGraph
    {
        public static Channel GetCurrentChannel() { throw new NotImplementedException(); }
    }
}
