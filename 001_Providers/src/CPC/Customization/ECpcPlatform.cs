using System;
using System.Collections.Generic;

namespace CPC.Customization
{
    public enum ECpcPlatform
    {
        // First, so it is the default: the desktop program, which has a bundled data folder.
        Windows_Desktop,
        Windows_UWP_Win,
        Windows_UWP_XBOX,
    }
}
