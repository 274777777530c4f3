namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// One-line guards. The message is a format string for the given arguments; with no arguments
    /// it is used as it stands.
    /// </summary>
    public static class Throw
    {
        /// <summary>
        /// Throws ArgumentException when the condition is false.
        /// </summary>
        public static void CheckArgument(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                throw new ArgumentException(FormatMessage(format, args));
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the condition is false.
        /// </summary>
        public static void CheckOperation(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                throw new InvalidOperationException(FormatMessage(format, args));
            }
        }

        /// <summary>
        /// Always throws InvalidOperationException.
        /// </summary>
        public static void InvalidOperation(string format, params object[] args)
        {
            throw new InvalidOperationException(FormatMessage(format, args));
        }

        private static string FormatMessage(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
