using System;
using System.Collections.Generic;

namespace ChList
{
    public class ChListOptions
    {
        public static ChListOptions _m;
        public EChNumberStrategy m_ChNumberStrategy;
        public enum EChNumberStrategy
        {
            Force,
        }
    }
}
