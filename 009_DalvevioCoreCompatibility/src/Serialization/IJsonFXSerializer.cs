/*
 * Wraps JsonFx: it serializes values to JSON, deserializes reference types from a string or
 * stream, exposes the reader and writer settings, and enables a reference cache under a hint name.
 */
namespace Dalvevio.Core.Compatibility.Serialization {
    using System.IO;
    using JsonFx.Json;

    public interface IJsonFxSerializer {
        string Serialize<T>(T source);
        T Deserialize<T>(string json) where T : class;
        T Deserialize<T>(Stream jsonStream) where T : class;
        JsonWriterSettings WriterSettings { get; set; }
        JsonReaderSettings ReaderSettings { get; set; }
        void EnableReferenceCache(string referenceHintName);
    }
}
