using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct S2ExtParams
    {
        public bool MultiInputStreamIDCtl;
        public int MultiInputStreamID;
        public static S2ExtParams GetAutoPlpValue() { throw new NotImplementedException(); }
    }
}
