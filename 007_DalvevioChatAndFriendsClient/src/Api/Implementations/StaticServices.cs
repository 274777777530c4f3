/*
 * Holds the services a client instance shares across all its sessions, as plain settable
 * properties with no checks of their own. ChatAndFriendsService fills it from its args and reads
 * SessionContextFactory when connecting; users log through SessionContext.Services.Logger.
 */
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    internal sealed class StaticServices
    {
        public ChatAndFriendsConfiguration Configuration { get; set; }

        public ILogger Logger { get; set; }

        /// <summary>
        /// Connect calls this once per session hash to build that session's context.
        /// </summary>
        public ISessionContextFactory SessionContextFactory { get; set; }
        public IObservableEnumerableFactory ObservableEnumerableFactory { get; set; }
        public IWebClient WebClient { get; set; }
        public WebServices TestTimeWebServices { get; set; }
        public IMessageDispatcherFactory DispatcherFactory { get; set; }
        public IModelObjectsFetcherFactory ModelObjectsFetcherFactory { get; set; }
        public IObjectsFactory ObjectsFactory { get; set; }
        public IWebServiceFactory WebServiceFactory { get; set; }
    }
}
