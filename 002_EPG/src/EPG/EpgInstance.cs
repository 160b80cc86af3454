using System;
using System.Collections.Generic;

namespace EPG
{
    public static class EpgInstance
    {
        public static EPG.Data.EpgDataStorage MainStorage;
    }
}
