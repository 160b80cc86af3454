using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// Channel properties the user set by hand; a rescan or a numbering strategy keeps them.
    /// </summary>
    [Flags]
    public enum EUserChangedFlags
    {
        Number = 1,
        Caption = 2,
    }
}
