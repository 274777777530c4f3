namespace RENSAREN.Core.Compability.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// Example: null, "" and "   " all give true, because Trim strips whitespace and leaves
        /// nothing.
        /// </summary>
        public static bool IsNullOrWhitespace(this string self)
        {
            return self == null || System.String.IsNullOrEmpty(self.Trim());
        }
    }
}
