/*
 * Declares asynchronous channel operations keyed by a string channel id: listing channel names by
 * pattern, joining, listing participants, sending a text message and leaving.
 */
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface IChannelsService
    {
        /// <summary>
        /// The pattern argument carries an implicit-use annotation.
        /// </summary>
        IPromise<string[]> GetChannels([UsedImplicitly("In future")]string pattern);

        IPromise<JoinResult> Join(string channelId);

        IPromise<UserData[]> GetParticipants(string channelId);

        /// <summary>
        ///     Sends a message to a channel.
        /// </summary>
        IPromise<Nothing> Send(string channelId, TextMessage message);
        
        IPromise<Nothing> Leave(string channelId);
    }
}
