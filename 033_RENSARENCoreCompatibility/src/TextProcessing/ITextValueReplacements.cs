namespace RENSAREN.Core.Compatibility.TextProcessing
{
    /// <summary>
    /// Looks up replacement values by key.
    /// </summary>
    public interface ITextValueReplacements
    {
        /// <summary>
        /// Attempts to get the replacement for the passed identifier 
        /// </summary>
        /// <param name="key">The key to look up</param>
        /// <param name="replacement">The resulting replacement value, if found</param>
        /// <returns>True if a value was found for the given id, false otherwise</returns>
        bool TryGet(string key, out string replacement);
    }
}
