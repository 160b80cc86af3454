using System;

namespace NetSchedulerService
{
    static class Program
    {
        static void Main(string[] args) { throw new NotImplementedException(); }
    }
}
