using System;
using System.Collections.Generic;

namespace EngineWrapper
{
    public static class ProgEngineWrapper
    {
        public static CPC.Engines.ProgEngineWrapperManager Owner;
    }
}
