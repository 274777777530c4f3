/*
 * Answers whether a file exists at a path by asking the file system through FileInfo.
 */
using System.IO;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.ResourceLoading
{
    [IgnoreForCoverage]
    public class FileExistenceChecker : IFileExistenceChecker
    {
        public bool Exists(string path)
        {
            return new FileInfo(path).Exists;
        }
    }
}
