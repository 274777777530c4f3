/*
 * JSON helpers built on JsonFx. Serialize writes any object as indented JSON. The Deserialize
 * overloads all lead to one reader path: value to string, string to MemoryStream, stream to
 * StreamReader, then JsonDataReader reads the target type.
 */
using System;
using System.IO;
using JsonFx.Json;

namespace Dalvevio.Matchmaking.Common
{
    public static class Serializer
    {
        public static TSerializee Deserialize<TSerializee, TSerialized>(TSerialized serialized)
            where TSerializee : class
        {
            // Convert.ChangeType requires the serialized value to be convertible to String, so a
            // type without that conversion causes an exception here.
            var src = (String)Convert.ChangeType(serialized, typeof(String));
            return Deserialize<TSerializee>(src);
        }
        public static T Deserialize<T>(string json) 
            where T : class
        {
            return Deserialize<T>(ToStream(json));
        }
        public static string Serialize<T>(T source)
        {
            // PrettyPrint gives indented output; XML serialization attributes on the source type
            // are not used to name members.
            var settings = new JsonWriterSettings
            {
                UseXmlSerializationAttributes = false,
                PrettyPrint = true
            };
            using (var output = new StringWriter())
            {
                var writer = new JsonDataWriter(settings);
                writer.Serialize(output, source);
                return output.ToString();
            }
        }
        private static T Deserialize<T>(TextReader textReader)
            where T : class
        {
            var settings = new JsonReaderSettings { };
            var reader = new JsonDataReader(settings);
            // "as T" returns null when the reader produces something other than T, instead of
            // throwing.
            return reader.Deserialize(textReader, typeof(T)) as T;
        }

        private static T Deserialize<T>(Stream jsonStream)
            where T : class
        {
            // Disposing the StreamReader also closes the MemoryStream made by ToStream.
            using (var reader = new StreamReader(jsonStream))
            {
                return Deserialize<T>(reader);
            }
        }

        /// <summary>
        /// The writer is flushed rather than disposed, because disposing it would close the stream;
        /// Position is reset to 0 so reading starts at the first byte.
        /// </summary>
        private static Stream ToStream(string str)
        {
            var stream = new MemoryStream();
            var streamWriter = new StreamWriter(stream);
            streamWriter.Write(str);
            streamWriter.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
