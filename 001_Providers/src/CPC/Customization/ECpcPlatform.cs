using System;
using System.Collections.Generic;

namespace CPC.Customization
{
    public enum ECpcPlatform
    {
        Windows_UWP_Win,
        Windows_UWP_XBOX,
    }
}
