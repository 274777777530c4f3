/*
 * Stands in for an HTTP response when there is none: it keeps the request URI and an optional
 * exception, rethrows that exception when the body stream is asked for, and otherwise answers null
 * for stream and headers.
 */
using System;
using System.IO;
using System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class NullResponse : IHttpResponse
    {
        private readonly Uri mRequestUri;
        private readonly Exception mException;

        public NullResponse(Uri requestUri, Exception exception)
        {
            mException = exception;
            mRequestUri = requestUri;
        }

        public Stream GetResponseStream()
        {
            if (mException != null)
            {
                throw mException;
            }
            return null;
        }

        public string GetHeader(string name)
        {
            return null;
        }

        public HttpStatusCode StatusCode { get { return default(HttpStatusCode); } }

        public Uri RequestUri { get { return mRequestUri; } }
    }
}
