using System;
using System.Collections.Generic;

namespace EngineWrapper.ProgEngine
{
    public interface IDirectEngineApiBackApiOwner
    {
    }
}
