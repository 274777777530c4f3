/*
 * Writes one formatted line to the console in the given colour, then puts the previous foreground
 * colour back.
 */
using System;

namespace RENSAREN.Core.Compability.Utilities
{
    public static class ConsoleUtilities
    {
        public static void WriteLineColored(ConsoleColor color, string errorMessage, params object[] arg)
        {
            var c = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.WriteLine(errorMessage, arg);
            Console.ForegroundColor = c;
        }
    }
}
