/*
 * Writes and reads a single object of type T as protobuf-net data through the injected file
 * system. The using declarations dispose each stream when the method returns, including when
 * serialization throws. T needs protobuf-net contract attributes for this to work.
 */
using ProtoBuf;
using RENSAREN.Core.Compatibility.Utilities;
using System.IO;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class SceneObjectDataFileSerializer<T> : ISceneObjectDataFileSerializer<T> where T : class
	{
		private readonly IFileSystem mFileSystem;

		public SceneObjectDataFileSerializer(IFileSystem fileSystem)
		{
			mFileSystem = fileSystem;
		}

		public void SaveTo(string filePath, T dataObject)
		{
			using Stream destination = mFileSystem.OpenForWriting(filePath);
			Serializer.Serialize(destination, dataObject);
		}

		public T LoadFromFile(string filePath)
		{
			using Stream source = mFileSystem.OpenForReading(filePath);
			return Serializer.Deserialize<T>(source);
		}
	}
}
