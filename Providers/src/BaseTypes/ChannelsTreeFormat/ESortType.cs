/*
 * Ways to order channels in a tree; TreeParams.m_SortType holds the chosen one.
 */
using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    public enum ESortType
    {
        Unsort,
        Type,
        Caption,
        Number,
        Popularity,
        AsInSource,
    }
}
