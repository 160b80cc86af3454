/*
 * Equalizer type taken and returned by Engine_GetEqualizer; it declares no members.
 */
using System;
using System.Collections.Generic;

namespace BaseEngineCP
{
    public interface IEqualizerImplementation
    {
    }
}
