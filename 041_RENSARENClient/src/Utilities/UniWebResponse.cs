using System;
using System.IO;
using System.Net;
using System.Text;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.UnityWeb
{
    /// <summary>
    /// The reply of a UniWeb request: status code, headers and body text. A header the reply
    /// lacks reads as absent (null).
    /// </summary>
    public class UniWebResponse : IHttpResponse
    {
        private readonly HTTP.Response mResponse;

        public UniWebResponse(HTTP.Response response, Uri requestUri)
        {
            mResponse = response;
            RequestUri = requestUri;
        }

        public HttpStatusCode StatusCode
        {
            get { return (HttpStatusCode)mResponse.status; }
        }

        public Uri RequestUri { get; private set; }

        public string GetHeader(string name)
        {
            return mResponse.GetHeader(name);
        }

        public Stream GetResponseStream()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(mResponse.Text));
        }
    }
}
