/*
 * Builds WebServices that send their calls through IChatAndFriendsCommunication instead of HTTP.
 * Each Create makes one MessagingErrorProvider for the session. A single PromiseErrorWrapper wraps
 * it, bound to the session context and the logger, and is shared by all five services. The same
 * provider is exposed as ErrorProvider. Unlike the HTTP factory, this one has no test-time
 * override.
 */
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Services.Implementations;
using Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging;
using Dalvevio.Core.Compatibility.Serialization;
using TeltaTro.ChatAndFriends.Client;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated
{
    internal sealed class MessagingServiceFactory : IWebServiceFactory
    {
        private readonly StaticServices mServices;
        private readonly IChatAndFriendsCommunication mChatAndFriendsCommunication;

        public MessagingServiceFactory(StaticServices services,
            IChatAndFriendsCommunication chatAndFriendsCommunication)
        {
            mServices = services;
            mChatAndFriendsCommunication = chatAndFriendsCommunication;
        }

        public WebServices Create(SessionContext sessionContext)
        {
            // One provider per session; the wrapper and the ErrorProvider property refer to the
            // same object.
            var errorProvider = new MessagingErrorProvider();
            var errorWrapper = new PromiseErrorWrapper(errorProvider, sessionContext, mServices.Logger);
            var webServices = new WebServices
            {
                Session = new MessagingSessionService(mChatAndFriendsCommunication, errorWrapper),
                Channels = new MessagingChannelService(mChatAndFriendsCommunication, errorWrapper),
                Friendship = new MessagingFriendshipService(mChatAndFriendsCommunication, errorWrapper),
                Groups = new MessagingGroupsService(mChatAndFriendsCommunication, errorWrapper),
                GroupData = new MessagingGroupDataService(mChatAndFriendsCommunication, errorWrapper,
                    new GroupDataSerializer(new JsonFxSerializer(false))),
                ErrorProvider = errorProvider
            };

            return webServices;
        }
    }
}
