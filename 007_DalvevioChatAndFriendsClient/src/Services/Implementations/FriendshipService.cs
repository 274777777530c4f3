/*
 * Calls the friendship REST endpoints. Each method formats a relative URI and issues a GET, or a
 * POST with an empty string body, through the REST client. It hands the resulting ServerResult
 * promise to the extractor, which peels out the payload with the given selector. RemoveFriend
 * yields Nothing; the others yield the server's data.
 */
using System;
using System.Globalization;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    sealed class FriendshipService : IFriendshipService
    {
        internal IServerResultExtractor ServerResultExtractor { get; private set; }
        internal IAsyncSafeRestClient RestClient{ get; private set; }    

        public FriendshipService(IAsyncSafeRestClient restClient, IServerResultExtractor serverResultExtractor)
        {
            ServerResultExtractor = serverResultExtractor;
            this.RestClient = restClient;
        }

        public IPromise<UserData[]> GetFriendsOf(Guid accountId)
        {
            return ServerResultExtractor.Peel(RestClient.SafeGet<ServerResult<UserData[]>>(GetUri("users/{0}/friends", accountId)), PeelingSelectors.GetResult);
        }

        public IPromise<UserData> AddFriend(Guid fromUserId, Guid toUserId)
        {
            // Only toUserId goes into the path; fromUserId is not part of the request.
            return ServerResultExtractor.Peel(RestClient.SafePost<string, ServerResult<UserData>>(GetUri("users/friends/{0}/add", toUserId), string.Empty), PeelingSelectors.GetResult);
        }

        public IPromise<Nothing> RemoveFriend(Guid fromUserId, Guid toUserId)
        {
            return ServerResultExtractor.Peel(RestClient.SafePost<string, ServerResult>(GetUri("users/friends/{0}/remove", toUserId), string.Empty), PeelingSelectors.GetNothing);
        }

        public IPromise<ImportFriendsFromFacebookResult> ImportFromFacebook()
        {
            return ServerResultExtractor.Peel(RestClient.SafePost<string, ServerResult<ImportFriendsFromFacebookResult>>(GetUri("ImportFriends/Facebook"), string.Empty), PeelingSelectors.GetResult);
        }

        /// <summary>
        /// Formats with the invariant culture and builds a relative Uri, with no base address
        /// applied here: for example, "users/{0}/friends" with an account id gives
        /// users/&lt;id&gt;/friends.
        /// </summary>
        private static Uri GetUri(string format, params object[] args)
        {
            return new Uri(string.Format(CultureInfo.InvariantCulture, format, args), UriKind.Relative);
        }
    }
}
