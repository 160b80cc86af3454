/*
 * Device capability bit flags that combine; None is zero, no capability.
 */
using System;

namespace BaseEngine.DeviceInfo
{
    [Flags]
    public enum ECaps
    {
        None = 0,
        DVB_S = 1,
        DVB_C = 2,
        DVB_T = 4,
        ATSC = 8,
        CI = 16,
    }
}
