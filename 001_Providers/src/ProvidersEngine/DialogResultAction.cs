using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public delegate void DialogResultAction();
}
