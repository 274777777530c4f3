/*
 * Reads file contents from a path as a string and writes a string to a path.
 */
namespace Dalvevio.Core.Compatibility.IO {
    public interface IFileOperations {
        string ReadFile(string path);
        void WriteFile(string path, string content);
    }
}
