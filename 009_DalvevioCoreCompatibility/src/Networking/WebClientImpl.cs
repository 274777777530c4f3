/*
 * Turns a method, URL and context configuration into a request and resolves a promise with the
 * deserialized response. ProcessRequest builds the context and creates the request, and when the
 * response promise succeeds OnResponseReady saves cookies, checks the error handler, then
 * deserializes the body from bytes or text. One cookie container per instance carries cookies from
 * every response into later requests.
 */
using System;
using System.IO;
using System.Net;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class WebClientImpl : IWebClientImpl
    {
        private readonly ICookieContainer mCookieContainer;
        public IWebRequestFactory WebRequestFactory { get; private set; }

        public WebClientImpl(IWebRequestFactory webRequestFactory)
        {
            WebRequestFactory = webRequestFactory;
            mCookieContainer = new CookieContainer();
        }

        public IPromise<WebResponse<TResponse>> ProcessRequest<TResponse>(string url, HttpRequestMethod httpRequestMethod, Action<IWebRequestContextBuilder> with) where TResponse : class
        {
            IWebRequestContext webRequestContext = BuildWebRequestContext(httpRequestMethod, with);

            // Every method other than Get takes the POST path, which writes any body into the
            // request; Get moves the body into the query string instead.
            IWebRequest webRequest = httpRequestMethod == HttpRequestMethod.Get ? CreateGetRequest<TResponse>(url, webRequestContext) : CreatePostRequest<TResponse>(url, webRequestContext);

            var result = new Promise<WebResponse<TResponse>>(false);
            IPromise<IHttpResponse> responsePromise = webRequest.GetResponsePromise();

            // Success and failure are attached to the same response promise; a transport failure
            // goes straight to result, while failures during processing are caught in
            // OnResponseReady.
            responsePromise.Then(p => OnResponseReady(p.Value, webRequestContext, result));
            responsePromise.OnError(p => result.Set(p.Error));

            return result;
        }

        private IWebRequest CreatePostRequest<TResponse>(string url, IWebRequestContext webRequestContext) where TResponse : class
        {
            IWebRequest webRequest = WebRequestFactory.CreateWebRequest<TResponse>(url, webRequestContext);
            mCookieContainer.AddCookies(webRequest);
            AddBody(webRequest, webRequestContext);

            return webRequest;
        }

        private IWebRequest CreateGetRequest<TResponse>(string url, IWebRequestContext webRequestContext) where TResponse : class
        {
            if (webRequestContext.HasBody())
            {
                var query = GetQuery(webRequestContext);
                // With url "/a" and query "x=1" the request goes to "/a?x=1".
                url = string.Format("{0}?{1}", url, query);
            }

            IWebRequest webRequest = WebRequestFactory.CreateWebRequest<TResponse>(url, webRequestContext);
            mCookieContainer.AddCookies(webRequest);

            return webRequest;
        }

        private static string GetQuery(IWebRequestContext webRequestContext)
        {
            // The serializer is chosen by concrete type; UrlParameterFormatter needs the body to
            // be an object[], and any other serializer with a body is rejected for GET.
            if (webRequestContext.RequestSerializer is UrlSerializer)
            {
                return webRequestContext.RequestSerializer.Serialize<object, string>(webRequestContext.Body);
            }
            if (webRequestContext.RequestSerializer is UrlParameterFormatter)
            {
                return webRequestContext.RequestSerializer.Serialize<object[], string>((object[]) webRequestContext.Body);
            }
            throw new ArgumentException("GET does not allow a body. Use UrlSerializer or UrlParameterFormatter to send data using the query string!");
        }

        private void OnResponseReady<TResponse>(IHttpResponse response, IWebRequestContext webRequestContext, Promise<WebResponse<TResponse>> targetPromise) where TResponse : class
        {
            try
            {
                targetPromise.Set(ProcessResponse<TResponse>(response, webRequestContext));
            }
            catch (Exception e)
            {
                // If the promise had already finished it cannot take the error, so the exception
                // is rethrown to whoever ran this continuation.
                if (!targetPromise.HasFinished)
                {
                    targetPromise.Set(e);
                } else
                {
                    throw;
                }
            }
        }

        private static IWebRequestContext BuildWebRequestContext(HttpRequestMethod method, Action<IWebRequestContextBuilder> with)
        {
            var builder = new WebRequestContextBuilder();
            builder.Method(method);
            // The method is set before the caller's action runs, and the action runs synchronously
            // inside this call.
            with(builder);

            return builder.Build();
        }

        private static void AddBody(IWebRequest webRequest, IWebRequestContext webRequestContext)
        {
            // Without a body neither the Content-Type header nor the request stream is touched.
            if (!webRequestContext.HasBody())
            {
                return;
            }

            webRequest.AddHeader("Content-Type", webRequestContext.RequestSerializer.ContentType);

            var stream = webRequest.GetRequestStream();
            var contentBytes = webRequestContext.SerializeBodyToBytes();
            stream.Write(contentBytes, 0, contentBytes.Length);
            stream.Flush();
        }

        private WebResponse<TResponse> ProcessResponse<TResponse>(IHttpResponse httpResponse, IWebRequestContext webRequestContext) where TResponse : class
        {
            // Cookies are saved before the error check, so an error response's cookies still reach
            // later requests.
            mCookieContainer.SaveCookies(httpResponse);
            var body = ReadResponse<TResponse>(httpResponse, webRequestContext);

            return new WebResponse<TResponse>(body, httpResponse.StatusCode, httpResponse.RequestUri);
        }

        private static TResponse ReadResponse<TResponse>(IHttpResponse httpResponse, IWebRequestContext context) where TResponse : class
        {
            // An error response throws the handler's exception here, before the stream is opened;
            // a null handler skips the check.
            HandleErrorsInResponse(httpResponse, context.ErrorHandler);

            using (var stream = httpResponse.GetResponseStream())
            {
                if (stream == null)
                {
                    throw new WebException("Response was null", WebExceptionStatus.ReceiveFailure);
                }
                var deserializer = context.ResponseDeserializer;

                // byte[] is checked before string, so a deserializer that accepts both receives
                // raw bytes.
                if (deserializer.AcceptedTypesForDeserialization.ContainsAotCompatible(typeof (byte[])))
                {
                    var contentBytes = stream.ReadAllBytes();
                    return deserializer.Deserialize<TResponse, byte[]>(contentBytes);
                }

                if (deserializer.AcceptedTypesForDeserialization.ContainsAotCompatible(typeof (string)))
                {
                    // StreamReader decodes as UTF-8 unless a byte order mark says otherwise.
                    using (var reader = new StreamReader(stream))
                    {
                        var body = reader.ReadToEnd();
                        return deserializer.Deserialize<TResponse, string>(body);
                    }
                }

                // Reached only when the deserializer lists neither byte[] nor string; the stream
                // is still disposed by the using block.
                throw new InvalidOperationException(string.Format("Deserializer {0} didn't accept any type for deserialization.", context));
            }
        }

        private static void HandleErrorsInResponse(IHttpResponse httpResponse, IWebErrorHandler errorHandler)
        {
            if (errorHandler == null || !errorHandler.IsError(httpResponse))
            {
                return;
            }

            throw errorHandler.Create(httpResponse);
        }
    }
}
