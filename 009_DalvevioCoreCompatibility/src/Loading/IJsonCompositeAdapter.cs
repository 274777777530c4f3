/*
 * Returns a stream of JSON looked up by stream name.
 */
namespace Dalvevio.Core.Compatibility.Loading {
    using System.IO;

    public interface IJsonCompositeAdapter {
        Stream GetJsonStream(string streamName);
    }
}
