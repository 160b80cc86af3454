using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public class SignalInfo
    {
        public SignalInfo() { }
        public int m_bSignalLockedOrMinus;
        public int m_bSignalPresentOrMinus;
        public int m_QualityOrMinus;
    }
}
