/*
 * Builds the per-session set of HTTP-backed web services. If a preset TestTimeWebServices is
 * configured, Create returns it unchanged. Otherwise it takes the shared web client, or builds one
 * with the configured HTTP timeout, and gives it a default error handler that turns 401 responses
 * into exceptions. One ExceptionInterceptor is placed both in the REST client's interceptor chain
 * and in the returned WebServices as ErrorProvider. Every domain service shares that single REST
 * client, whose chain also holds a repeating interceptor tied to the session's reconnection
 * handler.
 */
using System.Globalization;
using System.IO;
using System.Net;
using Dalvevio.ChatAndFriends.Client.Api.Connectivity;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;
using System;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated
{
    [Draft]
    internal sealed class HttpWebServiceFactory : IWebServiceFactory
    {
        private readonly StaticServices mServices;

        public HttpWebServiceFactory(StaticServices services)
        {
            mServices = services;
        }

        public WebServices Create(SessionContext sessionContext)
        {
            // When the preset is present, no web client or REST client is built and the session
            // context goes unused, so every session gets that same preset instance.
            if (mServices.TestTimeWebServices != null)
            {
                return mServices.TestTimeWebServices;
            }
            
            // A configured shared client takes precedence; only when it is null is a new client
            // built, with a request factory that uses the configured HttpTimeout.
            IWebClient webClient = mServices.WebClient ?? new Dalvevio.Core.Compatibility.Networking.WebClient(new WebClientImpl(new HttpWebRequestFactory(mServices.Configuration.HttpTimeout)));
            // This runs on every Create, so a shared client has its default context set again for
            // each session.
            webClient.SetDefaultContext(x => x.
                ErrorHandler(new UnauthorizedErrorHandler()));

            // The same instance is passed to the REST client's interceptor chain and exposed as
            // WebServices.ErrorProvider, which links the two.
            var exceptionHandler = new ExceptionInterceptor();
            SafeRestClient restClient = CreateRestClient(sessionContext, exceptionHandler, webClient);
            WebServices services = CreateWebServices(exceptionHandler, restClient);

            return services;
        }

        /// <summary>
        /// Session uses only the REST client; Friendship, Channels, Groups and GroupData each get
        /// their own ServerResultExtractor, and GroupData also gets a JSON-backed
        /// GroupDataSerializer.
        /// </summary>
        private static WebServices CreateWebServices(ExceptionInterceptor exceptionHandler, SafeRestClient restClient)
        {
            var webServices = new WebServices
            {
                ErrorProvider = exceptionHandler,
                Session = new SessionService(restClient),
                Friendship = new FriendshipService(restClient, new ServerResultExtractor()),
                Channels = new ChannelsService(restClient, new ServerResultExtractor()),
                Groups = new GroupsService(restClient, new ServerResultExtractor()),
                GroupData = new GroupDataService(restClient, new ServerResultExtractor(),
                    new GroupDataSerializer(new JsonFxSerializer(false))),
            };

            return webServices;
        }

        private SafeRestClient CreateRestClient(SessionContext sessionContext, ExceptionInterceptor exceptionHandler, IWebClient webClient)
        {
            // The reconnection handler is bound to this session's context, so each session needs
            // its own REST client and interceptor chain.
            var reconnectionExceptionHandler = new ReconnectionExceptionHandler(sessionContext);
            var repeatingInterceptor = new RepeatingInterceptor(reconnectionExceptionHandler);

            var compositeInterceptor = new CompositeInterceptor(
                exceptionHandler,
                repeatingInterceptor);

            // The base URL and timeout both come from configuration; the timeout is the same value
            // the request factory gets when a new client is built.
            return new SafeRestClient(mServices.Configuration.Url,
                compositeInterceptor,
                mServices.Logger,
                webClient,
                mServices.Configuration.HttpTimeout);
        }
    }

    /// <summary>
    /// Error handler for the web client: IsError flags only HTTP 401, and Create turns such a
    /// response into a ChatAndFriendsException whose message carries the response body.
    /// </summary>
    internal sealed class UnauthorizedErrorHandler : IWebErrorHandler
    {
        public bool IsError([NotNull] IHttpResponse response)
        {
            if (response == null)
            {
                throw new System.ArgumentNullException("response");
            }

            return response.StatusCode == HttpStatusCode.Unauthorized;
        }

        public Exception Create([NotNull] IHttpResponse response)
        {
            if (response == null)
            {
                throw new System.ArgumentNullException("response");
            }

            // The reader takes the whole body as text and is disposed afterwards, which also
            // closes the response stream. A body of "token expired" gives the message
            // "Unauthorized: token expired".
            using (var stream = new StreamReader(response.GetResponseStream()))
            {
                string errorMessage = stream.ReadToEnd();
                return new ChatAndFriendsException(string.Format(CultureInfo.InvariantCulture, "Unauthorized: {0}", errorMessage));
            }
        }
    }
}
