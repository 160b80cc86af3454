using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public class AdditionLink
    {
        public string m_Url;
    }
}
