/*
 * Fluent builder for a request context; each setter returns a builder, so body, serializers and
 * error handler can be chained in one callback.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public interface IWebRequestContextBuilder {
        IWebRequestContextBuilder Body(object body);
        IWebRequestContextBuilder RequestSerializer(IWebSerializer serializer);
        IWebRequestContextBuilder ResponseDeserializer(IWebSerializer deserializer);
        IWebRequestContextBuilder ErrorHandler(IWebErrorHandler errorHandler);
    }
}
