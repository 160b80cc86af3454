using System;
using System.Collections.Generic;

namespace ChList
{
    public class SaveParameters
    {
        public SaveParameters() { }
        public bool bIncludeTrees;
        public bool bIncludeExt;
        public List<uint> DevIDList;
    }
}
