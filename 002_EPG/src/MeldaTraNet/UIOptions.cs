using System;
using System.Collections.Generic;

namespace MeldaTraNet
{
    public class UIOptions
    {
        public float m_ScaleF;
    }
}
