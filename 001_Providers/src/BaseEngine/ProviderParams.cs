using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public class ProviderParams
    {
    }
}
