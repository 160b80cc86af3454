using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public enum EUserChangedFlags
    {
        Number = 1,
        Caption = 2,
    }
}
