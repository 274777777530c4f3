using Dalvevio.Unity.NGUI.DataBinding;
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    /// <summary>
    /// Interface that observes changes to a specific chat channel. Methods from here (and specifcally sending messages)
    /// is meant to be used by the app layer but not make its way to the ui
    /// </summary>
	public interface IChatChannelViewModel : IChatChannelParticipantsEvents, IDisposable
	{
		string Name { get; }

		IObservableValue<int> UsersOnline { get; }

		IObservableCollection<ChatMessage> Messages { get; }

        /// <summary>
        /// Sends message to chat. Message will be sent to other clients in channel
        /// </summary>
        /// <param name="message">The message to send</param>
        /// <returns>A promise that resolves upon completion of the send call. Does not patiently wait for the echo to come back to us</returns>
		IPromise<Nothing> SendMessage(string message);

        /// <summary>
        /// Sends a predefined message to chat. Message will be sent to other clients in channel.
        /// The set of predefined messages and their indices must be in sync between client and server
        /// </summary>
        /// <param name="index">The index of the message to send</param>
        /// <returns>A promise that resolves upon completion of the send call. Does not patiently wait for the echo to come back to us</returns>
        IPromise<Nothing> SendPredefinedMessage(int index);
	}
}
