/*
 * Reads the value that follows a named flag in a command-line argument array, throwing or
 * returning false when the flag is missing or is the last argument.
 */
using System;

namespace Dalvevio.Core.Compatibility.Console {
	public class ParameterExtraction {
		public static string ExtractParameter(string parameter, string[] args) {
			// Only the first occurrence counts: for {"-o","a","-o","b"} and "-o" the result is
			// "a".
			var indexOfArg = Array.IndexOf(args, parameter);
			if (indexOfArg < 0 || indexOfArg + 1 == args.Length)
				throw new ArgumentException(string.Format("Not able to parse '{0}' from arguments", parameter));
			return args[indexOfArg+1];
		}

		public static bool TryExtractParameter(string parameter, string[] args, out string value) {
			value = null;
			var indexOfArg = Array.IndexOf(args, parameter);
			if (indexOfArg < 0 || indexOfArg + 1 == args.Length)
				return false;
			value = args[indexOfArg+1];
			return true;
		}
	}
}
