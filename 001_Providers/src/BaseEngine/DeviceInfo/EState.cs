using System;
using System.Collections.Generic;

namespace BaseEngine.DeviceInfo
{
    public enum EState
    {
    }
}
