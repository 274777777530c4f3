namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing.InternalLogic
{
    /// <summary>
    /// Reads a text file from a given path. 
    /// </summary>
    public interface ITextfileReader
    {
        /// <summary>
        /// Returns the content of the file as a list of string. Each element of the list is one line of the file.
        /// </summary>
        /// <param name="path">The path of the text file to read from</param>
        /// <returns>The content of the file</returns>
        string[] Read(string path);
    }
}
