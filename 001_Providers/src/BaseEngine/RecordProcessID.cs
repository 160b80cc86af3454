using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public struct RecordProcessID
    {
        public GraphID GetGraphID() { throw new NotImplementedException(); }
        public static bool IsAnyRecording() { throw new NotImplementedException(); }
    }
}
