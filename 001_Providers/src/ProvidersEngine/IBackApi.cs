using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public interface IBackApi
    {
    }
}
