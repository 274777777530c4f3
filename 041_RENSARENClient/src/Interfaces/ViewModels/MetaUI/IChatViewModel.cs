using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    /// <summary>
    /// The central access point for chat functionality
    /// </summary>
	public interface IChatViewModel : IDisposable
    {
        /// <summary>
        /// Resource to access any kind of low level access regarding a chat. Should not be used in default app or ui layers
        /// </summary>
        ISession Session { get; }

        /// <summary>
        /// Sends a predefined message to a specific channel. This message will only appear in the targeted channel. 
        /// Messages must be pregisted in server responses. The set of predefined messages and their indices must be 
        /// in sync between client and server
        /// </summary>
        /// <param name="index">The index of the message to send</param>
        /// <param name="chatChannelViewModel">The channel to send the message to. Must be already joined by the player</param>
        /// <returns>A promise finishes after the message has been sent. Does not patiently wait for the echo to deliver the message onwards</returns>
        IPromise<Nothing> SendPredefinedMessage(int index, IChatChannelViewModel chatChannelViewModel);

        /// <summary>
        /// Joins a specific chat channel
        /// </summary>
        /// <param name="channelName">The name of the channel to join</param>
        /// <returns>A promise resolving into a view model from the channel after the join completed. Can optionally be used to start receiving chat events from the channel</returns>
		IPromise<IChatChannelViewModel> JoinChannel(string channelName);

        /// <summary>
        /// Leaves a specific chat channel
        /// </summary>
        /// <param name="channelName">The name of the channel to leave</param>
        /// <returns>A Promise that resolves after the channel has been left</returns>
        IPromise<Nothing> LeaveChannel(string channelName);

        /// <summary>
        /// Requests a view model to observe specific chat channel
        /// </summary>
        /// <param name="channelName">The channel to lookup by name. Must be already joined</param>
        /// <returns>A view model representing the channel if it has been joined before</returns>
        IChatChannelViewModel GetChatChannelViewModel(string channelName);

        /// <summary>
        /// Exposes a prebaked pre-blend texture for a predefined message that gets sent effectively from one player to the other
        /// </summary>
        /// <param name="index">The index of the predefined message as registered in chat</param>
        /// <returns>The path to the texture or the empty string if unknown</returns>
        string LookupTexturePathForPredefinedMessage(int index);

        /// <summary>
        /// Called when a channel has been left
        /// </summary>
        event Action<String> ChannelLeft;
	}
}
