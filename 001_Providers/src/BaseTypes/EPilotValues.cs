using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public enum EPilotValues
    {
        NotDefined,
        On,
        Off,
    }
}
