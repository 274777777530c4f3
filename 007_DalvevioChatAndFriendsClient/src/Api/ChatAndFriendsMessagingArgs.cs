/*
 * Builds a StaticServices bundle for a client that talks through a supplied
 * IChatAndFriendsCommunication rather than polling over a web client. The same communication
 * object feeds both the pushed-message dispatcher factory and the messaging service factory. The
 * session context factory is built last, over the finished bundle.
 */
using TeltaTro.ChatAndFriends.Client;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;

using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public sealed class ChatAndFriendsMessagingArgs
    {
        public ILogger Logger { get; set; }
        public ISynchronizationContext SynchronizationContext { get; set; }
        public IChatAndFriendsCommunication ChatAndFriendsCommunication { get; set; }

        /// <summary>
        /// Unlike ChatAndFriendsArgs.Create, this method checks no property, and it leaves
        /// Configuration and WebClient unset in the bundle.
        /// </summary>
        internal StaticServices Create()
        {

            var staticServices = new StaticServices
                {
                    Logger = Logger,

                    DispatcherFactory = new PushedMessageDispatcherFactory(SynchronizationContext,
                            ChatAndFriendsCommunication, Logger),

                    ObservableEnumerableFactory = new ObservableEnumerableFactory(),
                    ModelObjectsFetcherFactory = new ModelObjectsFetcherFactory(),
                    ObjectsFactory = new ObjectsFactory(),
                };

            // Set after the initializer because the factory's constructor takes the bundle itself.
            staticServices.WebServiceFactory = new MessagingServiceFactory(staticServices, 
                ChatAndFriendsCommunication);
            staticServices.SessionContextFactory = new SessionContextFactory(staticServices);

            return staticServices;
        }
    }
}
