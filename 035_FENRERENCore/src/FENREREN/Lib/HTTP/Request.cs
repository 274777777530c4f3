using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace FENREREN.Lib.HTTP
{
    /// <summary>
    /// One HTTP request. Send starts it in the background and returns at once; the caller polls
    /// isDone (a coroutine yields until then) and reads response, or exception when no answer came
    /// (network failure or timeout). A status such as 404 is an answer, not an exception.
    /// </summary>
    public class Request
    {
        private static readonly HttpClient sClient = new HttpClient(new HttpClientHandler { UseCookies = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private volatile bool mIsDone;

        public Request(string method, string uri)
        {
            if (string.IsNullOrEmpty(method))
            {
                throw new ArgumentNullException("method");
            }
            this.method = method.ToUpperInvariant();
            this.uri = new Uri(uri);
            headers = new Headers();
            timeout = 0f;
        }

        public string method { get; private set; }

        public Uri uri { get; private set; }

        /// <summary>
        /// The body; null sends none.
        /// </summary>
        public byte[] bytes { get; set; }

        /// <summary>
        /// Seconds to wait for the answer; 0 or less waits without limit.
        /// </summary>
        public float timeout { get; set; }

        public Headers headers { get; private set; }

        public bool isDone
        {
            get { return mIsDone; }
        }

        public Response response { get; private set; }

        public Exception exception { get; private set; }

        public void Send()
        {
            mIsDone = false;
            response = null;
            exception = null;
            Task.Run(SendTask);
        }

        private async Task SendTask()
        {
            CancellationTokenSource cancel = timeout > 0f
                ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout))
                : new CancellationTokenSource();
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (bytes != null)
                    {
                        message.Content = new ByteArrayContent(bytes);
                    }
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        // Content headers (Content-Type...) belong to the body.
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        {
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage answer = await sClient.SendAsync(message, cancel.Token).ConfigureAwait(false))
                    {
                        byte[] body = await answer.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                        response = new Response((int)answer.StatusCode, body);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                exception = new TimeoutException("No answer from " + uri + " within " + timeout + " s");
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                cancel.Dispose();
                mIsDone = true;
            }
        }
    }
}
