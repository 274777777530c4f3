/*
 * Serializes to and from JSON with JsonFx, using reader and writer settings that both emit and
 * read a "TypeName" type hint. On reading, objects are created through the type registry's factory
 * for each type. Reference hints stay empty until EnableReferenceCache sets them on both sides.
 * The string, stream and web-serializer entry points all route to one JsonDataWriter or
 * JsonDataReader built from these settings.
 */
using System;
using System.IO;
using System.Collections.Generic;

using JsonFx.Json;
using Dalvevio.Core.Compatibility.Networking;


namespace Dalvevio.Core.Compatibility.Serialization
{
	[CLSCompliant(false)]
	public class JsonFxSerializer : IJsonFxSerializer, IWebSerializer {

		public JsonWriterSettings WriterSettings { get; set; }
		public JsonReaderSettings ReaderSettings { get; set; }

		public JsonFxSerializer(bool prettyPrint = false) {
			WriterSettings = 
				new JsonWriterSettings {
					UseXmlSerializationAttributes = true,
					TypeHintName = "TypeName",
					PrettyPrint = prettyPrint,
					ReferenceHintName = string.Empty
				};
			ReaderSettings = 
				new JsonReaderSettings {
					TypeHintName = "TypeName",
					ReferenceHintName = string.Empty,
					ObjectFactoryFunction = t => Loading.TypeRegistry.Instance[t](t)						
				};
		}

		public string Serialize<T>(T source) {
			
			using (StringWriter writer = new StringWriter()) 
			{
				var serializer = new JsonDataWriter(WriterSettings);
				serializer.Serialize(writer, source);
				return writer.ToString();
			}
		}

		public T Deserialize<T>(string json) where T : class {
			return Deserialize<T>(json.ToStream());
		}

		private T Deserialize<T>(TextReader textReader) where T : class {

			var jsonDataReader = new JsonDataReader(ReaderSettings);
			// The as cast yields null instead of throwing when the JSON produces an object that is
			// not a T.
			return jsonDataReader.Deserialize(textReader, typeof(T)) as T;
		}
		
		public T Deserialize<T>(Stream jsonStream) where T : class {
			
			// Disposing the StreamReader also closes the stream passed in, so the caller cannot
			// reuse it.
			using (var textReader = new StreamReader(jsonStream)) {
				return Deserialize<T>(textReader);
			}
		}

		
		public void EnableReferenceCache(string referenceHintName) {
			// The same name is set on both sides so that references written by this serializer can
			// be read back.
			ReaderSettings.ReferenceHintName = referenceHintName;
			WriterSettings.ReferenceHintName = referenceHintName;
		}
		
		public TSerialized Serialize<TSerializee, TSerialized>(TSerializee serializee) where TSerializee : class {
			// The JSON string is converted with Convert.ChangeType, so TSerialized must be a type
			// a string converts to, string in practice; others throw InvalidCastException.
			return (TSerialized)Convert.ChangeType(Serialize(serializee), typeof(TSerialized));
		}
		
		public TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized) where TSerializee : class {
			string serializedAsString = (string)Convert.ChangeType(serialized, typeof(string));
			return Deserialize<TSerializee>(serializedAsString);
		}
		
		public string ContentType {
			get {
				return "application/json";
			}
		}
		
		/// <summary>
		/// Only strings are accepted, matching the string conversion in the web-serializer
		/// Deserialize.
		/// </summary>
		public IEnumerable<Type> AcceptedTypesForDeserialization {
			get {
				yield return typeof(string);
			}
		}
		
		public T DeserializeStruct<T>(string json) where T : struct {
			using (var textReader = new StreamReader(json.ToStream())) {
				var jsonDataReader = new JsonDataReader(ReaderSettings);
				// A direct cast is used because as cannot apply to structs; a null or mismatched
				// result throws instead.
				return (T)jsonDataReader.Deserialize(textReader, typeof(T));
			}
		}
	}
}
