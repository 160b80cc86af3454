using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// A further address the same channel can be received from.
    /// </summary>
    public class AdditionLink
    {
        public string m_Url;
    }
}
