/*
 * Opens JSON content by name as a stream from a file under a fixed base directory. The name is
 * combined with a configurable extension, and the file system can be swapped after construction.
 */
namespace Dalvevio.Core.Compatibility.Loading
{
    using Dalvevio.Core.Compatibility.FileSystem;
    using System.IO;

    public class JsonCompositeFileAdapter : IJsonCompositeAdapter
    {
        private readonly string mBaseDirectory;
        private readonly string mExtension;
        private IFileSystem mFileSystem;

        /// <summary>
        /// Replaces the file system that later GetJsonStream calls use.
        /// </summary>
        public void SetFileSystemForTest(IFileSystem fileSystem)
        {
            mFileSystem = fileSystem;
        }

        public JsonCompositeFileAdapter(string baseDirectory, string extension = "json")
        {
            mExtension = extension;
            mBaseDirectory = baseDirectory;
            mFileSystem = new FileSystemImpl();
        }

        #region IJsonCompositeAdapter implementation

        public Stream GetJsonStream(string streamName)
        {
            // The extension is given without a dot, and the format adds one. For example, base
            // directory "data", name "units" and the default extension give PathCombine("data",
            // "units.json").
            string path = mFileSystem.PathCombine(mBaseDirectory, string.Format("{0}.{1}", streamName, mExtension));
            // The stream is returned open, and disposing it is left to the caller.
            return mFileSystem.GetFile(path).OpenRead();
        }

        #endregion


    }
}
