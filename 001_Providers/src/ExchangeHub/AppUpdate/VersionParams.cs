using System;
using System.Collections.Generic;

namespace ExchangeHub.AppUpdate
{
    public class VersionParams
    {
    }
}
