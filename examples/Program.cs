using System;
using System.IO;

namespace Example
{
    /// <summary>
    /// README's example for the library part: channel database, channel trees and transponder
    /// lists, run in a fresh folder given on the command line (or a temporary one).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ChannelsExample.Run(Path.Combine(folder, "channels"));
            TranspondersExample.Run(Path.Combine(folder, "transponders"));
        }
    }
}
