using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public static class StaticEngine
    {
        public static void Start() { throw new NotImplementedException(); }
        public static void Stop() { throw new NotImplementedException(); }
    }
}
