using System;
using System.Collections.Generic;

namespace MeldaTraNet.bc
{
    public static class DialogPositionStore
    {
        public static void UpdateMenuScale(System.Windows.Forms.MenuStrip menu) { throw new NotImplementedException(); }
    }
}
