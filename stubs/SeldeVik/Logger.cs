// Stand-in for the Bratazo (SeldeVik) SDK's logger, not the vendor's code.
using System;

namespace SeldeVik
{
    public static class Logger
    {
        public static void debug(string message)
        {
            Console.WriteLine("[SDK debug] " + message);
        }
    }
}
