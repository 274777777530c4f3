using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Instrumentations;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
	/// <summary>
	/// A user as the null chat session knows him: offline, and befriending him gets no answer.
	/// </summary>
	public class NullChatUser : IUser
	{
		public NullChatUser(Guid accountId)
		{
			AccountId = accountId;
		}

		public Guid AccountId { get; private set; }

		public bool IsOnline { get { return false; } }

		public IPromise<IFriend> MakeFriend()
		{
			return NullChatSession.NotConnected<IFriend>();
		}

		public void Whisper(string message)
		{
		}

		public IDisposable SubscribeForWhisper(Action<TextMessage> handler) { return new NullDisposable(); }

		public IDisposable SubscribeForPropertyChanged(Action<IUser, string> handler) { return new NullDisposable(); }
	}
}
