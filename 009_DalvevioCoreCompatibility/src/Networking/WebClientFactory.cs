/*
 * Builds a WebClient over a new WebClientImpl for the given request factory and applies the
 * default context action; the one-argument overload applies an action that changes nothing.
 */
using System;

namespace Dalvevio.Core.Compatibility.Networking
{
    public sealed class WebClientFactory : IWebClientFactory
    {
        public IWebClient Create(IWebRequestFactory webRequestFactory)
        {
            return Create(webRequestFactory, x => { });
        }

        public IWebClient Create(IWebRequestFactory webRequestFactory, Action<IWebRequestContextBuilder> defaultContext)
        {
            var webClient = new WebClient(new WebClientImpl(webRequestFactory));
            webClient.SetDefaultContext(defaultContext);
            return webClient;
        }
    }
}
