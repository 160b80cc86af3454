using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public class MyDialogOwner
    {
        public MyDialogOwner() { }
    }
}
