using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public class EpgEventList : System.Collections.Generic.List<BaseTypes.EpgEvent>
    {
        public int FindEventForTime(DateTime utc) { throw new NotImplementedException(); }
    }
}
