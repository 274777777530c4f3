/*
 * Builds the typed REST client that talks to the account server, rooted at the configured URL.
 * Create makes a JsonFx serializer and has the web client factory produce a web client that uses
 * it for both requests and responses. It also installs a nested error handler that turns 404 and
 * 500 replies into WebException objects. Each Create call builds a new serializer, web client and
 * handler, so clients share no state.
 */
using System;
using System.IO;
using System.Net;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.AccountSystem.Client
{
    internal sealed class AccountSystemRestClientBuilder : IAccountSystemRestClientBuilder
    {
        internal AccountSystemConfiguration Configuration {get;private set;}
        internal IWebClientFactory          WebClientFactory {get;private set;}
        internal IWebRequestFactory         WebRequestFactory   {get;private set;}
 
        public AccountSystemRestClientBuilder(AccountSystemConfiguration configuration, IWebClientFactory webClientFactory, IWebRequestFactory webRequestFactory)
        {
            Configuration   = configuration;
            WebClientFactory   = webClientFactory;
            WebRequestFactory = webRequestFactory;
        }

        public IAsyncTypedRestClient Create()
        {
            var serializer  = new JsonFxSerializer(false);
            serializer.WriterSettings.TypeHintName = string.Empty;
            var webClient   = WebClientFactory.Create(WebRequestFactory,with =>
            {
                with.RequestSerializer(serializer);
                with.ResponseDeserializer(serializer);
                with.ErrorHandler(new InternalServerErrorHandler());
            });
            // The client gets a NullLogger here rather than a caller-supplied logger.
            return new TypedRestClient(Configuration.Url, new NullLogger(), webClient);
        }

        private sealed class InternalServerErrorHandler : IWebErrorHandler
        {
            public Exception Create(IHttpResponse response)
            {
                // A 404 gets a fixed "NotFound" message, and its body is never read.
                if(response.StatusCode == HttpStatusCode.NotFound)
                {
                    return new WebException("NotFound");
                }

                // For any other status, the whole response body becomes the exception message; the
                // reader is disposed once the body is read.
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var message = reader.ReadToEnd();
                    return new WebException(message);
                }
            }

            /// <summary>
            /// Only 500 and 404 count as errors here, so a status such as 400 is not flagged by
            /// this handler.
            /// </summary>
            public bool IsError(IHttpResponse response)
            {
                return response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound;
            }
        }
    }
}
