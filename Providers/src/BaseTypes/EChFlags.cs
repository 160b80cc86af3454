using System;
using System.Collections.Generic;

namespace BaseTypes
{
    [Flags]
    public enum EChFlags
    {
        /// <summary>The engine no longer has the channel's extended fields.</summary>
        LostedExtFieldsInEngine = 1,
        Crypted = 2,
        /// <summary>Audio only.</summary>
        Radio = 4,
        /// <summary>Neither TV nor radio (data service).</summary>
        Data = 8,
    }
}
