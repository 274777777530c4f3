using System;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Usefull string extensions
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Gets a function that wraps <see cref="string.ToUpper()"/> into a <see cref="Func{T, TResult}"/> thus making it interoperateable.
        /// </summary>
        /// <value>The <see cref="Func{T, TResult}"/>.</value>
        public static Func<string, string> ToUpper { get { return v => v.ToUpper(); } }
    }
}
