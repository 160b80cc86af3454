using System;
using System.Collections.Generic;
using BaseEngine;
using BaseEngineCP;

namespace EngineWrapper.ProgEngine
{
    public class ProgDvbGraph : BaseEngine.Graph
    {
        public IUIPlayerForProgEngineManager _UIPlayerForProgEngineManager;
        public ProgDvbGraph(GraphID id) : base(id) { }
    }
}
