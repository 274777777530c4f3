using System;
using System.IO;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Core.Compatibility.Utilities
{
	/// <summary>
	/// Wraps the raw File and Directory calls
	/// </summary>
    [IgnoreForCoverage]
	public class FileSystem : IFileSystem
	{
	    /// <summary>
	    /// Checks if file exists at the specified path.
	    /// </summary>
	    public bool CheckIfFileExists(String file)
		{
			return new FileInfo(@file).Exists;
		}

	    /// <summary>
	    /// Checks if directory exists at the specified path.
	    /// </summary>
	    public bool CheckIfDirectoryExists(String directory)
		{
			return new DirectoryInfo(directory).Exists;
		}

        /// <summary>
        /// File.Create truncates an existing file; the caller owns the returned stream and must
        /// dispose it.
        /// </summary>
        public Stream OpenForWriting(String filePath)
        {
            return File.Create(filePath);
        }

        public Stream OpenForReading(String filePath)
        {
            return File.OpenRead(filePath);
        }

        public void WriteText(String filePath, String fileContent)
        {
            File.WriteAllText(filePath, fileContent);
        }

        public String ReadText(String filePath)
        {
            // Any read failure is logged and turned into a null return, so callers must check for
            // null.
            try
            {
                return File.ReadAllText(filePath);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("file read error: {0}\nError message:{1} ", filePath, ex.Message);
            }
            return null;
        }
	}
}
