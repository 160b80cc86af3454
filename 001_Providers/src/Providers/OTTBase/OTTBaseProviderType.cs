using System;
using System.Collections.Generic;

namespace Providers.OTTBase
{
    public class OTTBaseProviderType
    {
    }
}
