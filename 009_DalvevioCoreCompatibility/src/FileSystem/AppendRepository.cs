/*
 * Stores objects of T as one serialized line each in a single file, appending new lines and
 * reading them back in file order. The file comes from the file-system service at construction.
 * One lock object per instance keeps reading, appending and deleting from overlapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.Core.Compatibility.FileSystem
{
	[Virtual]
	public class AppendRepository<T> : IAppendRepository<T>
		where T : class
	{
		#region Members

		private readonly object mSyncObject = new object();
		private readonly ISerializer mSerializer;

		#endregion

		#region Properties

		internal IFileSystem FileSystem { get; private set; }
		public IFile File { get; private set; }

		#endregion

		public AppendRepository(
			[NotNull] string path,
			[NotNull] IFileSystem fileSystem,
			[NotNull] IFileSystemService fileSystemService,
			[NotNull] ISerializer serializer,
			string suffix = "",
			string extension = ".json-list")
		{
			if (path == null) throw new ArgumentNullException("path");
			if (fileSystem == null) throw new ArgumentNullException("fileSystem");
			if (fileSystemService == null) throw new ArgumentNullException("fileSystemService");
			if (serializer == null) throw new ArgumentNullException("serializer");

			mSerializer = serializer;
			FileSystem = fileSystem;
			File = fileSystemService.GetRepositoryPath<T>(path, extension, suffix);
		}

		public IEnumerable<T> ReadAll()
		{
			// Because this is an iterator, the lock is taken only when enumeration starts. It is
			// held until enumeration ends or the enumerator is disposed. A missing file yields no
			// items.
			lock (mSyncObject)
			{
				if (File.Exists)
				{
					using (var file = File.OpenText())
					{
						string line;
						while ((line = file.ReadLine()) != null)
						{
							yield return mSerializer.Deserialize<T, string>(line);
						}
					}
				}
			}
		}

		public void Append(T gameEvent)
		{
			Append(new[] { gameEvent });
		}

		public void Append([NotNull] IEnumerable<T> gameEvents)
		{
			if (gameEvents == null) throw new ArgumentNullException("gameEvents");

			// The whole batch is written under one lock with one open writer, so its lines are not
			// interleaved with other calls on this instance.
			lock (mSyncObject)
			{
				using (var file = File.AppendText())
				{
					foreach (var gameEvent in gameEvents)
					{
						file.WriteLine(mSerializer.Serialize<T, string>(gameEvent));
					}
				}
			}
		}

		public void Clean()
		{
			lock (mSyncObject)
			{
				File.Delete();
			}
		}
	}
}
