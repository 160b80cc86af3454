/*
 * Writes engine log lines to the console, each prefixed with "Engines: ".
 */
using System;

namespace CPC.Engines
{
    public static class Log
    {
        public static void WriteLine(string s)
        {
            Console.WriteLine("Engines: " + s);
        }
    }
}
