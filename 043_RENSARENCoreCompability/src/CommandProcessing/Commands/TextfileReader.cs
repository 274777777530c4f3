/*
 * Reads a whole file into memory as an array of lines; ExecuteCommand uses it by default.
 */
using System.IO;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing.InternalLogic;

namespace RENSAREN.Core.Compability.CommandProcessing.Commands
{
    public class TextfileReader : ITextfileReader
    {   
        public string[] Read(string path)
        {
            return File.ReadAllLines(path);
        }
    }
}
