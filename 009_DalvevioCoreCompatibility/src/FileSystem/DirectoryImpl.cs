using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	/// <summary>
	/// An IDirectory on the local disk; every member asks the disk again, nothing is cached.
	/// </summary>
	public sealed class DirectoryImpl : IDirectory
	{
		private readonly string mPath;

		public DirectoryImpl(string path)
		{
			mPath = path;
		}

		public bool Exists
		{
			get { return Directory.Exists(mPath); }
		}

		public bool HasFiles
		{
			get { return Exists && Directory.EnumerateFiles(mPath).Any(); }
		}

		public string FullName
		{
			get { return Path.GetFullPath(mPath); }
		}

		public string Name
		{
			get { return new DirectoryInfo(mPath).Name; }
		}

		/// <summary>
		/// Null for a root directory.
		/// </summary>
		public IDirectory Parent
		{
			get
			{
				var parent = Directory.GetParent(FullName);
				return parent == null ? null : new DirectoryImpl(parent.FullName);
			}
		}

		/// <summary>
		/// Deletes every file and subdirectory but keeps the directory itself.
		/// </summary>
		public void Clear()
		{
			var directory = new DirectoryInfo(mPath);
			foreach (var file in directory.GetFiles())
			{
				file.Delete();
			}
			foreach (var subDirectory in directory.GetDirectories())
			{
				subDirectory.Delete(true);
			}
		}

		/// <summary>
		/// Creates missing parents too; an existing directory is no error.
		/// </summary>
		public void Create()
		{
			Directory.CreateDirectory(mPath);
		}

		public IEnumerable<IFile> GetFiles()
		{
			return GetFiles("*", false);
		}

		public IEnumerable<IFile> GetFiles(string searchPattern, bool includeSubDirectories)
		{
			var option = includeSubDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			return Directory.GetFiles(mPath, searchPattern, option).Select(path => (IFile)new FileImpl(path)).ToList();
		}

		/// <summary>
		/// Moves this directory with its contents to the target's path, which must not exist yet.
		/// </summary>
		public void MoveTo(IDirectory targetDirectory)
		{
			Directory.Move(mPath, targetDirectory.FullName);
		}

		public IFile GetFile(string subPath)
		{
			return new FileImpl(Path.Combine(mPath, subPath));
		}
	}
}
