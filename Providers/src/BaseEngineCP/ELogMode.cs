/*
 * Logging switched off or on; Disabled is the default zero value.
 */
using System;
using System.Collections.Generic;

namespace BaseEngineCP
{
    public enum ELogMode
    {
        Disabled,
        Enabled,
    }
}
