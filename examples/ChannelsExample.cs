using System;

namespace Example
{
    static class ChannelsExample
    {
        public static void Run(string folder) { throw new NotImplementedException(); }
    }
}
