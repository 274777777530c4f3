// Stand-in for UniWeb's HTTP.Request and HTTP.Response as the parts call them: a request is sent
// in the background by HttpClient (through its proxy when one is set), and the caller polls
// isDone, then reads response (status, headers, body) or exception.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
    public class Response
    {
        private readonly Dictionary<string, List<string>> mHeaders = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        internal Response(int status, byte[] bytes, IEnumerable<KeyValuePair<string, IEnumerable<string>>> headers)
        {
            this.status = status;
            Bytes = bytes ?? new byte[0];
            foreach (KeyValuePair<string, IEnumerable<string>> header in headers)
            {
                List<string> values;
                if (!mHeaders.TryGetValue(header.Key, out values)) mHeaders[header.Key] = values = new List<string>();
                values.AddRange(header.Value);
            }
        }

        /// <summary>
        /// The last value the reply gave the header, or null when it gave none.
        /// </summary>
        public string GetHeader(string name)
        {
            List<string> values;
            return mHeaders.TryGetValue(name, out values) && values.Count > 0 ? values[values.Count - 1] : null;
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
        private static readonly ConcurrentDictionary<Uri, HttpClient> sProxiedClients = new ConcurrentDictionary<Uri, HttpClient>();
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

        /// <summary>
        /// The HTTP proxy the request goes through; null sends directly.
        /// </summary>
        public Uri proxy { get; set; }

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
                    HttpClient client = proxy == null ? sClient
                        : sProxiedClients.GetOrAdd(proxy, uri => new HttpClient(new HttpClientHandler { Proxy = new WebProxy(uri), UseProxy = true }));
                    using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] body = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        response = new Response((int)answer.StatusCode, body, answer.Headers.Concat(answer.Content.Headers));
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
