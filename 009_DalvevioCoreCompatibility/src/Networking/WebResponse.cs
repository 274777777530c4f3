/*
 * Holds the outcome of one web request, the deserialized body, status code and request URI, fixed
 * at construction; ToString shows the URI and status but not the body.
 */
using System;
using System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class WebResponse<T> where T : class
    {
        private readonly T mBody;
        private readonly HttpStatusCode mHttpStatusCode;
        private readonly Uri mRequestUri;

        public T Body
        {
            get { return mBody; }
        }

        public HttpStatusCode HttpStatusCode
        {
            get { return mHttpStatusCode; }
        }

        public Uri RequestUri
        {
            get { return mRequestUri; }
        }

        /// <summary>
        /// Body may be null, as when RepeatingInterceptor ignores a failure.
        /// </summary>
        public WebResponse(T body, HttpStatusCode httpStatusCode, Uri requestUri)
        {
            mBody = body;
            mRequestUri = requestUri;
            mHttpStatusCode = httpStatusCode;
        }

        public override string ToString()
        {
            return string.Format("Response for {0} ({1})", RequestUri, HttpStatusCode);
        }
    }
}
