/*
 * Turns the saved-value tree into plain dictionaries, arrays and primitives, lets FullSerializer
 * write that as compact JSON, and stores the text as UTF-16 bytes. Deserialize decodes and parses
 * the text and returns the untyped object FullSerializer builds, or null if that fails.
 */
using System;
using System.Text;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavegameJsonSerializer : ISavegameSerializer
	{
		public byte[] Serialize(ISavegame savegame)
		{
			var json = FullSerializer.fsDefaultSerializer.SerializeCompressed(Convert(savegame.Root));
			return ToBytes(json);
		}

		internal static byte[] ToBytes(string data)
		{
			// Encoding.Unicode is UTF-16 little-endian, two bytes per character, and FromBytes
			// must use the same encoding.
			return Encoding.Unicode.GetBytes(data);
		}

		private object Convert(ISavedValue savedValue)
		{
			if (savedValue == null)
			{
				return null;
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
				var d = new System.Collections.Generic.Dictionary<string, object>();
				foreach (var kvp in asObj)
				{
					d.Add(kvp.Key, Convert(kvp.Value));
				}
				return d;
			}
			if (asArray != null)
			{
				// The array is sized from Length and filled by a manual index, so a two-element
				// array becomes object[2] in enumeration order.
				var l = new object[asArray.Length];
				var i = 0;	
				foreach(var v in asArray)
				{
					l[i] = Convert(v);
					i++;
				}
				return l;
			}
			if (asInt != null)
			{
				return asInt.Value;
			}
			if (asString != null)
			{
				return asString.Value;
			}
			if (asBool != null)
			{
				return asBool.Value;
			}
			if (asRef != null)
			{
				// A reference becomes its bare int id, so it reads back like any other number.
				return asRef.Id;
			}
			if (savedValue is SavedNull)
			{
				return null;
			}
			if (asFloat != null)
			{
				return asFloat.Value;
			}
			if (asDbgInfo != null)
			{
				return asDbgInfo.Value;
			}
			if (asStructuredData != null)
			{
				return asStructuredData.Value;
			}
			throw new ArgumentException(string.Format("Couldn't convert {0} because {1} isn't supported", savedValue, savedValue.GetType().Name), "savedValue");
		}

		internal static string FromBytes(byte[] data, int length)
		{
			// Only the first length bytes are decoded, so callers can pass a larger buffer.
			return Encoding.Unicode.GetString(data, 0, length);
		}

		public object Deserialize(byte[] rawData, int length)
		{
			var dataRaw = FromBytes(rawData, length);
			FullSerializer.fsData data = FullSerializer.fsJsonParser.Parse(dataRaw);
			var serializer = new FullSerializer.fsSerializer();

			object o = null;

			var r = serializer.TryDeserialize<object>(data, ref o);
			// A failed result returns null instead of throwing, the same result a saved null root
			// gives.
			if (r.Succeeded)
			{
				return o;
			}
			return null;
		}
	}
}
