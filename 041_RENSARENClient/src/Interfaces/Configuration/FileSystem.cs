/*
 * Uses FileInfo to report whether a path names an existing file; directories report false.
 */
using System.IO;

namespace RENSAREN.Client.Interfaces.Configuration
{
	public class FileSystem : IFileSystem
	{
		public bool FileExists(string fileName)
		{
			var file = new FileInfo(fileName);

			return file.Exists;
		}
	}
}
