/*
 * Entry point to the file system abstraction: it resolves files and directories by path, creates
 * temp files, and combines or checks paths.
 */
namespace Dalvevio.Core.Compatibility.FileSystem {
    public interface IFileSystem {
        IFile GetFile(string path);
        IDirectory GetDirectory(string path);
        IFile CreateTempFile();
        IFile CreateTempFile(string directory);
        string PathCombine(params string[] parts);
        bool IsPathRooted(string filePath);
    }
}
