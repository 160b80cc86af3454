using System;
using System.Collections.Generic;

namespace Providers
{
    public class TvSourceItem
    {
        public TvSourceItem(TvSourceItem parent) { }
        public enum EObjectFindMode
        {
            Full2,
        }
    }
}
