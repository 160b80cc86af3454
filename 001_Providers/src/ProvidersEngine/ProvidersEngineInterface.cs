using System;
using System.Collections.Generic;

namespace ProvidersEngine
{
    public static class ProvidersEngineInterface
    {
        public static void Init(InitParameters prms, object param2) { throw new NotImplementedException(); }
        public static void Done() { throw new NotImplementedException(); }
        public static void AfterInitOfUI() { throw new NotImplementedException(); }
    }
}
