/*
 * Writes each string as a line through File.WriteAllLines, creating or overwriting the target; the
 * sequence is copied into an array first.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.Commands.InternalLogic
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using RENSAREN.Core.Compatibility.CommandProcessing.InternalLogic;

    public class TextfileWriter : ITextfileWriter
    {
        public void Write(string targetFile, IEnumerable<string> content)
        {
            File.WriteAllLines(targetFile, content.ToArray());
        }
    }
}
