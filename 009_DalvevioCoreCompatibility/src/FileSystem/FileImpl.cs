using System.IO;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	/// <summary>
	/// An IFile on the local disk; every member asks the disk again, nothing is cached.
	/// </summary>
	public sealed class FileImpl : IFile
	{
		private readonly string mPath;

		public FileImpl(string path)
		{
			mPath = path;
		}

		public bool Exists
		{
			get { return System.IO.File.Exists(mPath); }
		}

		public string Name
		{
			get { return Path.GetFileName(mPath); }
		}

		public string FullName
		{
			get { return Path.GetFullPath(mPath); }
		}

		public StreamReader OpenText()
		{
			return System.IO.File.OpenText(mPath);
		}

		public Stream OpenRead()
		{
			return System.IO.File.OpenRead(mPath);
		}

		public StreamWriter AppendText()
		{
			return System.IO.File.AppendText(mPath);
		}

		public void Delete()
		{
			System.IO.File.Delete(mPath);
		}
	}
}
