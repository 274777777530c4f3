/*
 * Returns the argument after the first exact match of a flag, so "-port" in ["-port", "8080"]
 * gives "8080", and throws ArgumentException when the flag is absent or is the last argument.
 */
using System;

namespace RENSAREN.UnityCommons.Utilities
{
    public class ParameterExtraction
    {
        public static string ExtractParameter(string parameter, string[] args)
        {
            var idx = Array.IndexOf(args, parameter);
            if (idx< 0 || idx+1 == args.Length)
            {
                throw new ArgumentException(string.Format("Not able to parse '{0}' from arguments", parameter));
            }

            return args[idx + 1];
        }
    }
}
