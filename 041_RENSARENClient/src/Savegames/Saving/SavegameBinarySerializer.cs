/*
 * Turns a savegame's tree of saved values into a compact tagged byte format and reads it back as
 * plain objects. Write walks the tree recursively and puts a one-byte SaveType tag before each
 * value's payload; objects and arrays first write their element count, then their children in
 * enumeration order. Read mirrors this: it reads the tag, then the payload, and rebuilds objects
 * as Dictionary<string, object> and arrays as object[], so the original ISavedValue types are not
 * restored. The order of the SaveType members sets each tag's byte value, so reordering them
 * breaks data that was already written.
 */
using System;
using System.IO;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavegameBinarySerializer : ISavegameSerializer
	{
		public byte[] Serialize(ISavegame savegame)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new BinaryWriter(stream))
				{
					Write(writer, savegame.Root);
				}
				// Disposing the writer flushes it into the stream, and MemoryStream.ToArray still
				// returns the bytes after the stream is closed.
				return stream.ToArray();
			}
		}

		private void Write(BinaryWriter writer, ISavedValue savedValue)
		{
			if (savedValue == null)
			{
				writer.Write((byte)SaveType.Null);
				return;
			}
			var asObj = savedValue as SavedObject;
			var asArray = savedValue as SavedArray;
			var asInt = savedValue as SavedInt;
			var asString = savedValue as SavedString;
			var asBool = savedValue as SavedBool;
			var asRef = savedValue as SavedReference;
			var asFloat = savedValue as SavedFloat;
			var asDbgInfo = savedValue as SavedDebugInfo;
			var asStructuredData = savedValue as SavedStructuredData;

			if (asObj != null)
			{
				writer.Write((byte)SaveType.Object);
				// The count is a four-byte Int32, so an object with two properties writes tag 1,
				// then 2 as an Int32, then each key followed by its value.
				writer.Write(asObj.Count);
				foreach (var kvp in asObj)
				{
					// Keys use BinaryWriter's length-prefixed string form, which ReadString on the
					// read side expects.
					writer.Write(kvp.Key);
					Write(writer, kvp.Value);
				}
			}
			else if (asArray != null)
			{
				writer.Write((byte)SaveType.Array);
				writer.Write(asArray.Length);
				foreach (var val in asArray)
				{
					Write(writer, val);
				}
			}
			else if (asInt != null)
			{
				writer.Write((byte)SaveType.Int);
				writer.Write(asInt.Value);
			}
			else if (asString != null)
			{
				// A null string gets its own tag with no payload, because
				// BinaryWriter.Write(string) rejects null.
				if (asString.Value != null)
				{
					writer.Write((byte)SaveType.String);
					writer.Write(asString.Value);
				}
				else
				{
					writer.Write((byte)SaveType.NullString);
				}
			}
			else if (asBool != null)
			{
				writer.Write((byte)SaveType.Bool);
				writer.Write(asBool.Value);
			}
			else if (asRef != null)
			{
				writer.Write((byte)SaveType.Reference);
				writer.Write(asRef.Id);
			}
			else if (savedValue is SavedNull)
			{
				writer.Write((byte)SaveType.Null);
			}
			else if (asFloat != null)
			{
				writer.Write((byte)SaveType.Float);
				writer.Write(asFloat.Value);
			}
			else if (asDbgInfo != null)
			{
				writer.Write((byte)SaveType.DebugInfo);
				// Debug info is embedded as a FullSerializer string and written length-prefixed
				// like any other string.
				writer.Write(FullSerializer.fsDefaultSerializer.SerializeCompressed(typeof(object), asDbgInfo.Value));
			}
			else if (asStructuredData != null)
			{
				writer.Write((byte)SaveType.StructuredData);
				writer.Write(FullSerializer.fsDefaultSerializer.SerializeCompressed(typeof(object), asStructuredData.Value));
			}
			else
			{
				throw new ArgumentException(string.Format("Couldn't convert {0} because {1} isn't supported", savedValue, savedValue.GetType().Name), "savedValue");
			}
		}

		public object Deserialize(byte[] rawData, int length)
		{
			using (var stream = new MemoryStream(rawData, 0, length))
			{
				using (var reader = new BinaryReader(stream))
				{
					return Read(reader);
				}
			}
		}

		private object Read(BinaryReader reader)
		{
			var type = (SaveType)reader.ReadByte();
			switch (type)
			{
				case SaveType.Null:
					return null;
				case SaveType.Object:
					var objCount = reader.ReadInt32();
					var dict = new System.Collections.Generic.Dictionary<string, object>(objCount);
					for (var i = 0; i < objCount; i++)
					{
						var key = reader.ReadString();
						var val = Read(reader);
						dict.Add(key, val);
					}
					return dict;
				case SaveType.Array:
					var arrCount = reader.ReadInt32();
					var arr = new object[arrCount];
					for (var i = 0; i < arrCount; i++)
					{
						arr[i] = Read(reader);
					}
					return arr;
				case SaveType.Int:
					return reader.ReadInt32();
				case SaveType.String:
					return reader.ReadString();
				case SaveType.NullString:
					return null;
				case SaveType.Bool:
					return reader.ReadBoolean();
				case SaveType.Reference:
					// References come back as bare ints, so they can't be told apart from Int
					// values in the result.
					return reader.ReadInt32();
				case SaveType.Float:
					return reader.ReadSingle();
				case SaveType.DebugInfo:
					return FullSerializer.fsDefaultSerializer.Deserialize(typeof(object), reader.ReadString());
				case SaveType.StructuredData:
					return FullSerializer.fsDefaultSerializer.Deserialize(typeof(object), reader.ReadString());
				// A tag byte outside the enum's range lands here and throws.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private enum SaveType
		{
			Null,
			Object,
			Array,
			Int,
			String,
			NullString,
			Bool,
			Reference,
			Float,
			DebugInfo,
			StructuredData
		}
	}
}
