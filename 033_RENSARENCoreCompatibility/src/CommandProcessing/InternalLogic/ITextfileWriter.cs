/*
 * Writes a sequence of strings to a target file path.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.InternalLogic
{
    using System.Collections.Generic;

    public interface ITextfileWriter
    {
        void Write(string targetFile, IEnumerable<string> content);
    }
}
