/*
 * Reduces file access to one question: does a named file exist?
 */
namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IFileSystem
    {
        bool FileExists(string fileName);
    }
}
