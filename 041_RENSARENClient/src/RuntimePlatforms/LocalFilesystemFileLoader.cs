/*
 * Reads a whole file synchronously and passes its text to the callback before LoadText returns.
 * Read errors from File.ReadAllText surface as exceptions, not as a failed result.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    [IgnoreForCoverage]
    class LocalFilesystemFileLoader : IResourceLoader
    {
        public void LoadText(string path, Action<LoadResult<string>> callback)
        {
            callback(new LoadResult<string>(System.IO.File.ReadAllText(path)));
        }
    }
}
