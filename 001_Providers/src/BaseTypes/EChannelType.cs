using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public enum EChannelType
    {
        Other = 2,
    }
}
