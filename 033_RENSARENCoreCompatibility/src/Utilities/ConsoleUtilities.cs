/*
 * Writes one formatted line to the console in a given color and then restores the previous
 * foreground color.
 */
using System;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public static class ConsoleUtilities
    {
        public static void WriteLineColored(ConsoleColor color, string errorMessage, params object[] arg)
        {
            // The current color is saved first so that it can be put back after the line is
            // written.
            var tempColor = Console.ForegroundColor;
            Console.ForegroundColor = color;
            Console.WriteLine(errorMessage, arg);
            Console.ForegroundColor = tempColor;
        }
    }
}
