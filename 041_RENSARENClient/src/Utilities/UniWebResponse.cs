using System;
using System.IO;
using System.Net;
using System.Text;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.UnityWeb
{
    /// <summary>
    /// The reply of a UniWeb request: status code and body text. UniWeb's reply as the stand-in
    /// gives it carries no headers, so every header reads as absent (null).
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
            return null;
        }

        public Stream GetResponseStream()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(mResponse.Text));
        }
    }
}
