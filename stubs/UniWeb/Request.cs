// Stand-in for UniWeb's HTTP.Request and HTTP.Response as the parts call them: a request is sent
// in the background by HttpClient, and the caller polls isDone, then reads response or exception.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
    public class Response
    {
        internal Response(int status, byte[] bytes)
        {
            this.status = status;
            Bytes = bytes ?? new byte[0];
        }

        public int status { get; private set; }

        internal byte[] Bytes { get; private set; }

        public string Text
        {
            get { return Encoding.UTF8.GetString(Bytes); }
        }
    }

    public class Request
    {
        private static readonly HttpClient sClient = new HttpClient();
        private readonly List<KeyValuePair<string, string>> mHeaders = new List<KeyValuePair<string, string>>();
        private readonly string mMethod;
        private readonly Uri mUri;
        private readonly byte[] mBytes;
        private volatile bool mIsDone;

        public Request(string method, string uri, byte[] bytes)
        {
            if (string.IsNullOrEmpty(method)) throw new ArgumentNullException("method");
            mMethod = method.ToUpperInvariant();
            mUri = new Uri(uri);
            mBytes = bytes;
        }

        public bool isDone { get { return mIsDone; } }

        public Exception exception { get; private set; }

        public Response response { get; private set; }

        public void SetHeader(string name, string value)
        {
            mHeaders.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            mHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// Starts the request and returns at once.
        /// </summary>
        public void Send()
        {
            Task.Run(SendAsync);
        }

        private async Task SendAsync()
        {
            try
            {
                using (var message = new HttpRequestMessage(new HttpMethod(mMethod), mUri))
                {
                    var contentHeaders = new List<KeyValuePair<string, string>>();
                    foreach (KeyValuePair<string, string> header in mHeaders)
                    {
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value)) contentHeaders.Add(header);
                    }
                    if (mBytes != null)
                    {
                        message.Content = new ByteArrayContent(mBytes);
                        foreach (KeyValuePair<string, string> header in contentHeaders)
                        {
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage answer = await sClient.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] body = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        response = new Response((int)answer.StatusCode, body);
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                mIsDone = true;
            }
        }
    }
}
