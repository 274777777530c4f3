/*
 * Returns a file's lines through File.ReadAllLines; ExecuteCommand uses it as its default reader
 * and catches its file exceptions.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.Commands
{
    using System.IO;
    using Coverage;
    using RENSAREN.Core.Compatibility.CommandProcessing.InternalLogic;

    [IgnoreForCoverage]
    public class TextfileReader : ITextfileReader
    {
        public string[] Read(string path)
        {
            return File.ReadAllLines(path);
        }
    }
}
