/*
 * Keeps savegames as files in one directory. Each promise-returning operation does its work
 * synchronously and returns an already settled promise. The constructor resolves the base path to
 * an absolute one and creates the directory. GetFullPath turns every name or path a caller passes
 * into a file under that directory with an extension, so both bare names and names from
 * GetAvailableSavegames work. Modification times come from the files' UTC write times, and writing
 * them is not supported.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public class FileSavegameStorage : ISavegameStorage
    {
        private readonly string mBasePath;
        private readonly string mExtension;

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public bool CanReadModificationTime { get { return true; } }

        public FileSavegameStorage(string basePath, string extension = "jars")
        {
            // A relative base path resolves against the process working directory at construction
            // time.
            mBasePath = Path.GetFullPath(basePath);
            mExtension = extension;

            if (!Directory.Exists(mBasePath))
            {
                Directory.CreateDirectory(mBasePath);
            }
        }

        public void Dispose()
        {
        }

        public virtual IPromise<Nothing> Instantiate()
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public virtual IPromise<Nothing> InitializeUserStorage()
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public virtual IPromise<IEnumerable<string>> GetAvailableSavegames()
        {
            // Lists files with the storage extension, newest write first, as full paths that
            // GetFullPath accepts unchanged; the write times are read when the sequence is
            // enumerated.
            return new Promise<IEnumerable<string>>().Set(Directory.GetFiles(mBasePath, "*." + mExtension)
                .Select(file => new { file, fileInfo = new FileInfo(file) })
                .OrderByDescending(a => a.fileInfo.LastWriteTimeUtc).Select(a => a.file));
        }

        public virtual IPromise<Stream>
            Read(string path, string customExtension = null, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            try
            {
                // The caller owns the opened stream and must dispose it.
                return new Promise<Stream>().Set(File.OpenRead(GetFullPath(path, customExtension)));
            }
            catch (System.Exception e)
            {
                return new Promise<Stream>(false).Set(e);
            }
        }

        public bool Exists(string path, string customExtension = null)
        {
            return File.Exists(GetFullPath(path, customExtension));
        }

        public System.DateTime? ReadModificationTime(string path, string customExtension = null)
        {
            var fullpath = GetFullPath(path, customExtension);
            if (File.Exists(fullpath))
            {
                FileInfo fileInfo = new FileInfo(fullpath);
                return fileInfo.LastWriteTimeUtc;
            }

            return null;
        }

        public virtual IPromise<Nothing> Delete(string path, string customExtension = null)
        {
            // An exception from File.Delete is thrown to the caller rather than carried by the
            // promise; a file that does not exist raises none.
            File.Delete(GetFullPath(path, customExtension));
            return new Promise<Nothing>().Set(new Nothing());
        }

        public virtual IPromise<Nothing> Write(StorageParams parameter, MemoryStream data, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            // File.Create truncates any existing save, and WriteTo copies the whole buffer
            // whatever data's Position is.
            using (var stream = File.Create(GetFullPath(parameter.Path, parameter.CustomExtension)))
            {
                data.WriteTo(stream);
            }

            return new Promise<Nothing>().Set(new Nothing());
        }

        private string GetFullPath(string path, string customExtension)
        {
            // Paths already under the base directory, such as those from GetAvailableSavegames,
            // are left as they are.
            if (!path.StartsWith(mBasePath))
            {
                path = Path.Combine(mBasePath, path);
            }

            // Example with extension jars: slot1 becomes <base>/slot1.jars and slot1.jars is kept.
            // With customExtension bak, slot1.jars becomes <base>/slot1.jars.bak, because a custom
            // extension is always appended.
            if (string.IsNullOrEmpty(customExtension))
            {
                // The test is EndsWith on the extension, so any extension ending in the storage
                // extension's letters counts as already present.
                if (!Path.GetExtension(path).EndsWith(mExtension))
                {
                    path = string.Format("{0}.{1}", path, mExtension);
                }
            }
            else
            {
                path = string.Format("{0}.{1}", path, customExtension);
            }

            return path;
        }

        public void WriteModificationTime(System.DateTime date, string path, string customExtension = null)
        {
            // Always throws; only reading modification times is supported here.
            throw new System.PlatformNotSupportedException();
        }
    }
}
