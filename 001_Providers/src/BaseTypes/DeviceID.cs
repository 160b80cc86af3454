using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct DeviceID
    {
        public uint All;
        public DeviceID(uint all) { throw new NotImplementedException(); }
        public bool IsNetDevice { get { throw new NotImplementedException(); } }
        public int Compare(DeviceID other) { throw new NotImplementedException(); }
        public bool IsEmpty() { throw new NotImplementedException(); }
        public static DeviceID Empty() { throw new NotImplementedException(); }
    }
}
