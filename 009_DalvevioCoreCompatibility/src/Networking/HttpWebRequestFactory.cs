/*
 * Builds an HttpRequest for each URL and request context, taking the context's serializers and
 * method and one timeout that applies to every request this factory makes.
 */
using System;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class HttpWebRequestFactory : IWebRequestFactory
    {
        public TimeSpan Timeout { get; private set; }

        /// <summary>
        /// With no argument, each request gets a 10 second timeout.
        /// </summary>
        public HttpWebRequestFactory() : this(TimeSpan.FromSeconds(10))
        {

        }

        public HttpWebRequestFactory(TimeSpan timeout)
        {
            Timeout = timeout;
        }

        public IWebRequest CreateWebRequest<TResponse>(string url, IWebRequestContext webRequestContext)
        {
            return new HttpRequest(url, webRequestContext.RequestSerializer, webRequestContext.ResponseDeserializer, webRequestContext.Method, Timeout);
        }
    }
}
