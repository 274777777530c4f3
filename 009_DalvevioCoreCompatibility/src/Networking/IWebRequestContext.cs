/*
 * Settings for one request: body, a serializer each way, HTTP method, and an error handler, the
 * only settable member.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public interface IWebRequestContext {
        object Body { get; }
        IWebSerializer RequestSerializer { get; }
        IWebSerializer ResponseDeserializer { get; }
        HttpRequestMethod Method { get; }
        IWebErrorHandler ErrorHandler { get; set; }
    }
}
