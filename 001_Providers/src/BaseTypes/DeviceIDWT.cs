using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public struct DeviceIDWT
    {
    }
}
