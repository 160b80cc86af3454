using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// Kind of a channel. The values index the tree's TV/Radio/Other filter, so they stay 0, 1, 2.
    /// </summary>
    public enum EChannelType
    {
        TV = 0,
        Radio = 1,
        Other = 2,
    }
}
