/*
 * File operations behind an interface: existence checks for files and directories, whole-text
 * reads and writes, and opening streams for reading or writing.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    using System.IO;

    public interface IFileSystem
    {
        bool CheckIfFileExists(string file);
        bool CheckIfDirectoryExists(string directory);
        void WriteText(string filePath, string fileContent);
        string ReadText(string filePath);
        Stream OpenForWriting(string filePath);
        Stream OpenForReading(string filePath);
    }
}
