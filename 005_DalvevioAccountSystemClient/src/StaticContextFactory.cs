/*
 * Assembles a StaticContext for one game from the configuration, the web request factory and the
 * logger. Each Create call builds a new REST client through AccountSystemRestClientBuilder and
 * wraps it in web communication. It then wires the session factory, the account service and the
 * display-name cache to that same context.
 */
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.AccountSystem.Client
{
    internal sealed class StaticContextFactory
    {
        private readonly AccountSystemConfiguration mConfiguration;
        private readonly IWebRequestFactory mWebRequestFactory;
        private readonly ILogger mLogger;

        /// <summary>
        /// Settable, so a different builder can replace the default one, which the constructor
        /// installs, before Create is called.
        /// </summary>
        public IAccountSystemRestClientBuilder AccountSystemRestClientBuilder { get; set; }

        public StaticContextFactory(AccountSystemConfiguration configuration, IWebRequestFactory webRequestFactory, ILogger logger)
        {
            mConfiguration = configuration;
            mWebRequestFactory = webRequestFactory;
            mLogger = logger;
            AccountSystemRestClientBuilder = new AccountSystemRestClientBuilder(mConfiguration, new WebClientFactory(), mWebRequestFactory);
        }

        public StaticContext Create(string gameName)
        {
            var context = new StaticContext();
            var webCommunication = new AccountSystemWebCommunication(mConfiguration.AppKey,AccountSystemRestClientBuilder.Create(), new ServerResultExtractor());
            context.AccountSystemWebCommunication = webCommunication;
            context.GameName = gameName;
            // These receive the context before Logger and HeartbeatRate are assigned.
            // AccountSystemSessionFactory reads HeartbeatRate only when it creates a session.
            context.SessionFactory = new AccountSystemSessionFactory(context);
            context.AccountSystem = new AccountSystemService(context);
            context.Logger = mLogger;
            context.HeartbeatRate = mConfiguration.HeartbeatRate;

            // One cache instance is shared by the name factory and the display-name cache.
            var displayNameCache = new PromiseCaches.PromiseListCache();

            context.DisplayNameCache = new PromiseCaches.DisplayNameCache(
                new PromiseCaches.DisplayNameFactory(webCommunication, gameName, displayNameCache),displayNameCache);

            return context;
        }
    }
}
