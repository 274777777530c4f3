/*
 * Writes a sequence of strings to a file, one per line, replacing any existing content.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing.InternalLogic;

namespace RENSAREN.Core.Compability.CommandProcessing.Commands.InternalLogic
{
    public class TextfileWriter : ITextfileWriter
    {
        #region Public Methods And Operators

        public void Write(string targetFile, IEnumerable<string> content)
        {
            // ToArray reads the whole sequence before any file is opened.
            File.WriteAllLines(targetFile, content.ToArray());
        }
        #endregion
    }
}
