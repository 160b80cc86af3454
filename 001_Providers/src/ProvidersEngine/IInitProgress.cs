using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public interface IInitProgress
    {
        void InitProgress_AfterStep();
    }
}
