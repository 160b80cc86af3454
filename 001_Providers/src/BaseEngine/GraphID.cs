using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public struct GraphID
    {
        public GraphID(int id) { throw new NotImplementedException(); }
    }
}
