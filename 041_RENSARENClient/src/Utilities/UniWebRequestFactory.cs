using System;
using Dalvevio.Core.Compatibility.Networking;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.UnityWeb
{
    /// <summary>
    /// Creates web requests that go through UniWeb's HTTP requests, for the web clients of the
    /// account, shop, catalogue and matchmaking services. Every request gets the factory's timeout
    /// at the time it is created.
    /// </summary>
    public class UniWebRequestFactory : IWebRequestFactory
    {
        /// <summary>
        /// Without a value set each request gets a 10 second limit.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Host and port set by the debug options; empty host means no proxy.
        /// </summary>
        public string ProxyHost { get; private set; }
        public int ProxyPort { get; private set; }

        public UniWebRequestFactory()
        {
            Timeout = TimeSpan.FromSeconds(10);
            ProxyHost = string.Empty;
        }

        /// <summary>
        /// TResponse is not used; one factory serves every response type.
        /// </summary>
        public IWebRequest CreateWebRequest<TResponse>(string url, IWebRequestContext webRequestContext)
        {
            Uri proxy = string.IsNullOrEmpty(ProxyHost) ? null : new UriBuilder("http", ProxyHost, ProxyPort).Uri;
            return new UniWebRequest(url, webRequestContext.RequestSerializer, webRequestContext.ResponseDeserializer, webRequestContext.Method, Timeout, proxy);
        }

        public void SetProxy(string host, int port)
        {
            ProxyHost = host ?? string.Empty;
            ProxyPort = port;
            Logger.Info("UniWebRequestFactory.SetProxy(): {0}:{1}", ProxyHost, ProxyPort);
        }
    }
}
