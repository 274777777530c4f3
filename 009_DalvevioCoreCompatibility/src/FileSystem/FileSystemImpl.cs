/*
 * Implements the file-system abstraction on top of System.IO, wrapping paths in FileImpl and
 * DirectoryImpl objects.
 */
using System;
using System.IO;
using System.Linq;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	public sealed class FileSystemImpl : IFileSystem
	{
		public IFile GetFile(string path)
		{
			return new FileImpl(path);
		}

		public IDirectory GetDirectory(string path)
		{
			return new DirectoryImpl(path);
		}

		public IFile CreateTempFile()
		{
			return new FileImpl(Path.GetTempFileName());
		}

		public IFile CreateTempFile(string directory)
		{
			// Creates an empty file, named by a new GUID, inside the given directory.
			var file = Path.Combine(directory, Guid.NewGuid().ToString());
			System.IO.File.WriteAllText(file, "");
			return new FileImpl(file);
		}

		public string PathCombine(params string[] parts)
		{
			// Folds the parts pairwise with Path.Combine, so ("a","b","c") gives a/b/c. An empty
			// array throws IndexOutOfRangeException.
			var path = parts[0];
			foreach (var p in parts.Skip(1))
			{
				path = Path.Combine(path, p);
			}

			return path;
		}

		public bool IsPathRooted(string filePath)
		{
			return Path.IsPathRooted(filePath);
		}
	}
}
