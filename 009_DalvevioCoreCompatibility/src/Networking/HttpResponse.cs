using System;
using System.IO;
using Net = System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class HttpResponse : IHttpResponse
    {
        private readonly Net.HttpWebResponse mWebResponse;
        private readonly Stream mBody;

        public HttpResponse(Net.HttpWebResponse response)
        {
            mWebResponse = response;
        }

        /// <summary>
        /// For a response whose body was already read off the network: the body is handed out
        /// from the given stream instead.
        /// </summary>
        public HttpResponse(Net.HttpWebResponse response, Stream body)
            : this(response)
        {
            mBody = body;
        }

        public string GetHeader(string name)
        {
            return mWebResponse.Headers.Get(name);
        }

        public Net.HttpStatusCode StatusCode
        {
            get { return mWebResponse.StatusCode; }
        }

        public Uri RequestUri
        {
            // The URI the response came from, which can differ from the requested one after
            // redirects.
            get { return mWebResponse.ResponseUri; }
        }

        public Stream GetResponseStream()
        {
            return mBody ?? mWebResponse.GetResponseStream();
        }
    }
}
