using System;
using System.Collections.Generic;

namespace ChList
{
    public class ChListOptions
    {
        public static ChListOptions _m = new ChListOptions();

        public EChNumberStrategy m_ChNumberStrategy;

        public enum EChNumberStrategy
        {
            /// <summary>Numbers stay as they are.</summary>
            None,
            /// <summary>Every channel gets a number: the source's, or 1, 2, 3... when any is missing.</summary>
            Force,
        }
    }
}
