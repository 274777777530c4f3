using System;
using System.IO;
using Net = System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class HttpResponse : IHttpResponse
    {
        private readonly Net.HttpWebResponse mWebResponse;

        public HttpResponse(Net.HttpWebResponse response)
        {
            mWebResponse = response;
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
            return mWebResponse.GetResponseStream();
        }
    }
}
