using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public class Graph
    {
        public Graph(GraphID id) { }
        public object IsAnyRecordingInGraph() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
    }
}
