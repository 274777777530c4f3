using System;
using System.IO;
using System.Threading;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity;

namespace Dalvevio.UnityWeb
{
    /// <summary>
    /// One web request over UniWeb. The body written to the request stream is sent when the
    /// response is asked for; an HTTP error reply is a normal response, only a failed transfer or
    /// the timeout is an error.
    /// </summary>
    public class UniWebRequest : IWebRequest
    {
        private readonly string mUrl;
        private readonly HttpRequestMethod mMethod;
        private readonly TimeSpan mTimeout;
        private readonly Uri mProxy;
        private readonly MemoryStream mRequestStream = new MemoryStream();
        private readonly System.Collections.Generic.List<string[]> mHeaders = new System.Collections.Generic.List<string[]>();

        /// <summary>
        /// A null proxy sends directly.
        /// </summary>
        public UniWebRequest(string url, IWebSerializer encoder, IWebSerializer decoder, HttpRequestMethod method, TimeSpan timeout, Uri proxy)
        {
            mUrl = url;
            mMethod = method;
            mTimeout = timeout;
            mProxy = proxy;
            AddHeader("Content-Type", string.Format("{0}; charset=utf-8", encoder.ContentType));
            AddHeader("Accept", decoder.ContentType);
        }

        public Stream GetRequestStream()
        {
            return mRequestStream;
        }

        public void AddHeader(string name, string value)
        {
            mHeaders.Add(new[] { name, value });
        }

        /// <summary>
        /// Blocks until the reply is in or the timeout has passed.
        /// </summary>
        public IHttpResponse GetResponse()
        {
            var request = Send();
            var deadline = DateTime.UtcNow + mTimeout;
            while (!request.isDone)
            {
                // A negative timeout waits without limit.
                if (mTimeout >= TimeSpan.Zero && DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException(string.Format("No response from {0} within {1}", mUrl, mTimeout));
                }
                Thread.Sleep(5);
            }
            if (request.exception != null)
            {
                throw request.exception;
            }
            return new UniWebResponse(request.response, new Uri(mUrl));
        }

        /// <summary>
        /// GetResponse waits on a pool thread; the promise is finished on the main loop, as the
        /// engine's web requests answer there.
        /// </summary>
        public IPromise<IHttpResponse> GetResponsePromise()
        {
            var promise = new Promise<IHttpResponse>(false);
            SynchronizationContextUpdater.RunInBackground(GetResponse, response => promise.Set(response), exception => promise.Set(exception));
            return promise;
        }

        private HTTP.Request Send()
        {
            // A body is sent only when one was written; a GET carries none.
            byte[] body = mRequestStream.Length > 0 ? mRequestStream.ToArray() : null;
            var request = new HTTP.Request(mMethod.ToString(), mUrl, body) { proxy = mProxy };
            foreach (var header in mHeaders)
            {
                request.SetHeader(header[0], header[1]);
            }
            request.Send();
            return request;
        }
    }
}
