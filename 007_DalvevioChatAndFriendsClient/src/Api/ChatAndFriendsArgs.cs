/*
 * Collects the settings a caller supplies for the polling-based client and turns them into one
 * StaticServices bundle. Create checks that Configuration is set and builds a message dispatcher
 * factory from its polling interval. It then fills the bundle and adds, last, the two factories
 * that take the bundle itself.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    [PublicAPI]
    public sealed class ChatAndFriendsArgs
    {
        public ChatAndFriendsConfiguration Configuration { get; set; }
        public ILogger Logger { get; set; }
        public ISynchronizationContext SynchronizationContext { get; set; }
        public IWebClient WebClient { get; set; }
        public Guid ApplicationKey { get; set; }


        /// <summary>
        /// Logger starts as a NullLogger, so Create has a logger to pass on even when the caller
        /// never sets one.
        /// </summary>
        public ChatAndFriendsArgs()
        {
            Logger = new NullLogger();
        }

        internal StaticServices Create()
        {
            // Configuration is read just below for PollingInterval and stored in the bundle, so a
            // missing one is rejected up front with InvalidOperationException.
            if (Configuration == null)
            {
                throw new InvalidOperationException("Configuration should not be null");
            }

            var dispatcherFactory = MessageDispatcher.Factory
                .FromPollingInterval(Configuration.PollingInterval, Logger, SynchronizationContext);

            var staticServices = new StaticServices
                {
                    Logger = Logger,

                    WebClient = WebClient,
                    Configuration = Configuration,
                    DispatcherFactory = dispatcherFactory,

                    ObservableEnumerableFactory = new ObservableEnumerableFactory(),
                    ModelObjectsFetcherFactory = new ModelObjectsFetcherFactory(),
                    ObjectsFactory = new ObjectsFactory(),
                };
            
            // These two are assigned after the initializer because their constructors take
            // staticServices, which exists only once the initializer has finished; by then every
            // other field of the bundle is already set.
            staticServices.WebServiceFactory = new HttpWebServiceFactory(staticServices);
            staticServices.SessionContextFactory = new SessionContextFactory(staticServices);

            return staticServices;
        }
    }
}
