/*
 * Holds the per-session services, managers, caches and state that the session's objects share, as
 * a mutable bag of settable properties with no validation. Each consumer reads only what it needs;
 * for example, the fetcher uses WebServices and Factory, and the reconnection logic uses
 * Dispatcher and JoinedChannels.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Collections;
using Dalvevio.ChatAndFriends.Client.Messaging;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated {
    [DataOnlyObject]
    internal sealed class SessionContext {
        /// <summary>
        /// The signed-in account; friends are fetched for this id.
        /// </summary>
        public Guid AccountId { get; set; }
        public StaticServices Services { get; set; }
        // Listens for new events
        public IMessageDispatcher Dispatcher { get; set; }
        // Creates all model objects
        public ISessionBoundObjectsCachingFactory Factory { get; set; }
        // Handles connection (case we lost it, login, logout)
        public IConnector Connector { get; set; }
        public ITimeProvider TimeProvider { get; set; }
        public IReconnectionEventsProvider ReconnectionEventsProvider { get; set; }
        /// <summary>
        /// Stops and restarts Dispatcher polling around a connection loss.
        /// </summary>
        public IReconnectionManager ReconnectionManager { get; set; }
        public ISession Session { get; set; }
        public WebServices WebServices { get; set; }
        public IDisposable SubscribeForErrorsHandler { get; set; }
        public IModelObjectsFetcher ModelObjectsFetcher { get; set; }

        public ICachingObservableEnumerable<IGroup> GroupsCache { get; set; }
        public ICachingObservableEnumerable<IFriend> FriendsCache { get; set; }
        public ICachingObservableEnumerable<IChannelDescription> ChannelsCache { get; set; }
        public IGroupManager GroupsManager { get; set; }

        public IChannelManager ChannelManager { get; set; }

        /// <summary>
        /// Rejoined in list order after a reconnect, one join per entry, so a duplicate name is
        /// joined twice.
        /// </summary>
        public List<String> JoinedChannels { get; set; }

        public Guid SessionHash { get; set; }
    }
}
