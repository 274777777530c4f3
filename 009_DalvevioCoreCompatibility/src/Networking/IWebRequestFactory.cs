/*
 * Creates a web request for a URL from its request context, with the response type as a type
 * argument.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    public interface IWebRequestFactory {
        IWebRequest CreateWebRequest<TResponse>(string url, IWebRequestContext webRequestContext);
    }
}
