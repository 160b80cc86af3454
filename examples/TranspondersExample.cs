using System;

namespace Example
{
    static class TranspondersExample
    {
        public static void Run(string folder) { throw new NotImplementedException(); }
    }
}
