/*
 * Abstracts a directory: its existence, names and parent, creating, clearing and moving it, and
 * listing or resolving the files inside it.
 */
namespace Dalvevio.Core.Compatibility.FileSystem {
    using System.Collections.Generic;

    public interface IDirectory {
        bool Exists { get; }
        bool HasFiles { get; }
        string FullName { get; }
        string Name { get; }
        IDirectory Parent { get; }

        void Clear();
        void Create();
        IEnumerable<IFile> GetFiles();
        /// <summary>
        /// includeSubDirectories chooses whether the search pattern is applied below this directory
        /// too.
        /// </summary>
        IEnumerable<IFile> GetFiles(string searchPattern, bool includeSubDirectories);
        void MoveTo(IDirectory targetDirectory);
        IFile GetFile(string subPath);
    }
}
