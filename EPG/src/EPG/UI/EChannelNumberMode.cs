/*
 * Channel-number mode with two values: None as zero and Number as one.
 */
using System;
using System.Collections.Generic;

namespace EPG.UI
{
    public enum EChannelNumberMode
    {
        None = 0,
        Number = 1,
    }
}
