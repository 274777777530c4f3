namespace RENSAREN.Core.Compatibility.TextProcessing
{
    /// <summary>
    /// Applies the values from the lookup to a piece of text.
    /// </summary>
    public interface ITextValueReplacer
    {
        /// <summary>
        /// Performs the text value substitutes on the input, if any are found
        /// </summary>
        /// <param name="text">The text to perform the replacements on</param>
        /// <returns>A string with all value replacements, if any were found. Returns the given parameter otherwise. If the given parameter is null, an empty string will be returned.</returns>
        string Replace(string text);
    }
}
