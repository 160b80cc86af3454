/*
 * Callback a provider calls with a request's resolved url, empty when none.
 */
using System;
using System.Collections.Generic;

namespace Providers.OTTBase
{
    public interface IGetUrlBaseCommandResult
    {
        void IGetUrlBaseCommandResult_OnFinish(Providers.Provider prov, GetUrlBaseParams prms, string url);
    }
}
