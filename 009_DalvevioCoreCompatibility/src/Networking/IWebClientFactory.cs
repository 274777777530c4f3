/*
 * Builds a web client over a request factory, optionally with a default request context callback.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;

    public interface IWebClientFactory {
        IWebClient Create(IWebRequestFactory webRequestFactory);
        IWebClient Create(IWebRequestFactory webRequestFactory, Action<IWebRequestContextBuilder> defaultContext);
    }
}
