/*
 * Writes a sequence of strings, given as IEnumerable<string>, to a named target file.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing.InternalLogic
{
    public interface ITextfileWriter
    {
        void Write(string targetFile, IEnumerable<string> content);
    }
}
