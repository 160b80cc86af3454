using System;
using System.Collections.Generic;

namespace Providers
{
    public class ProgMediaClientProvider
    {
    }
}
