using System;
using System.Collections.Generic;

namespace ChList
{
    public class NodesCollection : System.Collections.Generic.List<ChList.Node>
    {
        public NodesCollection() { }
        public Node Parent;
    }
}
