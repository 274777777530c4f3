/*
 * Wraps HttpWebRequest as an IWebRequest. The constructor checks the URL and sets content type,
 * accept type, timeout and method from the two serializers and the arguments. Callers may then add
 * headers and write a body through GetRequestStream, and get the response either at once with
 * GetResponse or as a promise with GetResponsePromise. On both paths an HTTP error that carries a
 * response becomes an HttpResponse instead of an exception. A failure with no response is thrown,
 * or set on the promise. GetRequestStream keeps the stream it returns so that GetResponse can
 * close it first.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class HttpRequest : IWebRequest
    {
        private readonly HttpWebRequest mWebRequest;
        private Stream mRequestStream;

        public HttpRequest(string url, IWebSerializer encoder, IWebSerializer decoder, HttpRequestMethod method, TimeSpan timeout)
        {
            CheckUrl(url);

            mWebRequest = (HttpWebRequest)WebRequest.Create(url);
            mWebRequest.ContentType = string.Format("{0}; charset=utf-8", encoder.ContentType);
            mWebRequest.Accept = decoder.ContentType;
            // Timeout is given in whole milliseconds, so a 10 second TimeSpan becomes 10000.
            mWebRequest.Timeout = (int)timeout.TotalMilliseconds;
            // The enum name is upper-cased to form the HTTP verb, so Patch becomes "PATCH".
            mWebRequest.Method = method.ToString().ToUpperInvariant();
        }

        private static void CheckUrl(string url)
        {
            // Only the part before the first '?' is checked. A "%23" in the query string passes,
            // while "/a#b" or "/a%23b" in the path throws. A URL with no '?' is checked whole.
            var stringToTest = url.Split('?')[0];
            var forbidden = new[] { "#", "%23" };

            if (forbidden.Any(stringToTest.Contains))
            {
                throw new ArgumentException(string.Format("Url should not contain {0} characters", string.Join(", ", forbidden)));
            }
        }

        public Stream GetRequestStream()
        {
            mRequestStream = mWebRequest.GetRequestStream();
            return mRequestStream;
        }

        public IHttpResponse GetResponse()
        {
            try
            {
                if (mRequestStream != null)
                {
                    // HttpWebRequest sends the body only once the request stream is closed, so it
                    // is closed here before the response is requested. It is null when no body was
                    // written.
                    mRequestStream.Close();
                }
                return new HttpResponse((HttpWebResponse)mWebRequest.GetResponse());
            }
            catch (WebException exception)
            {
                // A failure with no response, such as a name resolution or connection error, is
                // rethrown. A status such as 404 or 500 arrives with a response and is returned as
                // a normal HttpResponse.
                if (exception.Response == null)
                {
                    throw;
                }

                return new HttpResponse((HttpWebResponse)exception.Response);
            }
        }

        public IPromise<IHttpResponse> GetResponsePromise()
        {
            var promise = new Promise<IHttpResponse>(false);

            var asyncResult = mWebRequest.BeginGetResponse(Callback, promise);
            // The request's wait handle is watched for the request's own Timeout, once. If the
            // handle is not signalled in time, TimeoutCallback aborts the request, so
            // EndGetResponse in Callback throws a WebException and the promise receives it.
            ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, TimeoutCallback, mWebRequest, mWebRequest.Timeout, true);

            return promise;
        }

        private static void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
                ((HttpWebRequest)state).Abort();
            }
        }

        private void Callback(IAsyncResult asyncResult)
        {
            var state = asyncResult.AsyncState as Promise<IHttpResponse>;

            if (state == null)
            {
                throw new InvalidOperationException("state should be a Promise");
            }

            try
            {
                var httpResponse = new HttpResponse((HttpWebResponse)mWebRequest.EndGetResponse(asyncResult));

                state.Set(httpResponse);
            }
            catch (WebException exception)
            {
                // With no response, the exception itself becomes the promise's error.
                if (exception.Response == null)
                {
                    state.Set(exception);
                }
                else
                {
                    var response = exception.Response.GetResponseStream();
                    if (response != null)
                    {
                        // The network stream cannot be rewound, so the body is copied into memory.
                        var body = new MemoryStream();
                        response.CopyTo(body);
                        body.Position = 0;
                        var reader = new StreamReader(body);
                        var readToEnd = reader.ReadToEnd();
                        // The position is rewound so the HttpResponse made below can read the body
                        // again.
                        reader.BaseStream.Position = 0;
                        // A body that contains either session marker fails the promise with a
                        // WebException whose message is the body text. Any other error body is
                        // buffered and passed to HttpResponse.
                        if (readToEnd.Contains("SessionLost") || readToEnd.Contains("Session is missing in AccountSystem. Try to logon to Account System again"))
                        {
                            state.Set(new WebException(readToEnd, exception, exception.Status, exception.Response));
                        }
                        else
                        {
                            state.Set(new HttpResponse((HttpWebResponse)exception.Response, body));
                        }
                    }
                    else
                    {
                        state.Set(new HttpResponse((HttpWebResponse)exception.Response));
                    }
                }
            }
        }

        /// <summary>
        /// Adds the specified header to the HTTP request
        /// </summary>
        /// <param name="name">Name of the header</param>
        /// <param name="value">Value of the header</param>
        public void AddHeader(string name, string value)
        {
            // The name comparison is exact and case-sensitive. Content-Type goes through the
            // ContentType property because HttpWebRequest's header collection does not accept it
            // through Add.
            if (name == "Content-Type")
            {
                mWebRequest.ContentType = value;
            }
            else
            {
                mWebRequest.Headers.Add(name, value);
            }
        }
    }
}
