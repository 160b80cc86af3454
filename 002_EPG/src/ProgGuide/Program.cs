using System;

namespace ProgGuide
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args) { throw new NotImplementedException(); }
    }
}
