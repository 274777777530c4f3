/*
 * Resolves repository files under an application data path by repository type, extension and
 * optional name, and lists existing repository names.
 */
namespace Dalvevio.Core.Compatibility.FileSystem {
    using System.Collections.Generic;

    public interface IFileSystemService {
        IFile GetRepositoryPath<TRepository>(string appDataPath, string extension, string name = "");
        IEnumerable<string> GetAllRepositoryNames<TRepository>(string appDataPath, string extension);
    }
}
