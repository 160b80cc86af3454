using System;
using System.Collections.Generic;

namespace Providers.Satellite.Objects
{
    public class Switch
    {
    }
}
