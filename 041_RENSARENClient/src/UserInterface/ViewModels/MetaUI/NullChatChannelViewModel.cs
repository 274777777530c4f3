/*
 * Acts as a chat channel that holds no data: it exposes empty message and participant collections
 * and a user count from a fresh ObservableInt, and its send calls finish at once without doing
 * anything else. Join and leave subscriptions are kept in delegate fields through custom event
 * accessors.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
	public class NullChatChannelViewModel : IChatChannelViewModel, IChatChannelParticipantsEvents, IDisposable
	{
		/// <summary>
		/// Every observable property is created here so bound views get empty collections instead
		/// of null; Name is never assigned and stays null.
		/// </summary>
		public NullChatChannelViewModel()
		{
			UsersOnline = new ObservableInt();
			Messages = new ObservableCollection<ChatMessage>(new List<ChatMessage>());
			Participants = new ObservableCollection<Guid>(new List<Guid>());
		}
		
		public void Dispose()
		{
			// Left blank intentionally.
		}

		public string Name { get; private set; }

		public IObservableValue<int> UsersOnline { get; private set; }
		public IObservableCollection<ChatMessage> Messages { get; private set; }
		public IPromise<Nothing> SendMessage(string message)
		{
			// Returns a promise already resolved with Nothing, so callers see a completed send;
			// the message text is ignored.
			return new Promise<Nothing>().Set(new Nothing());
		}

		public IPromise<Nothing> SendPredefinedMessage(int index)
		{
			// The index is ignored and the result is the same already-resolved promise.
			return new Promise<Nothing>().Set(new Nothing());
		}

		public IObservableCollection<Guid> Participants { get; private set; }

		#region Event handlers

		public event System.Action<Guid> OnParticipantJoined
		{
			add
			{
				// Delegate.Combine treats a null field as empty, so the first subscriber becomes
				// the whole delegate; Delegate.Remove gives null again once the last handler is
				// removed.
				this.mOnParticipantJoinedDelegate = (System.Action<Guid>)System.Delegate.Combine(this.mOnParticipantJoinedDelegate, value);
			}
			remove
			{
				this.mOnParticipantJoinedDelegate = (System.Action<Guid>)System.Delegate.Remove(this.mOnParticipantJoinedDelegate, value);
			}
		}

		private System.Action<Guid> mOnParticipantJoinedDelegate;

		public event System.Action<Guid> OnParticipantLeft
		{
			add
			{
				this.mOnParticipantLeftDelegate = (System.Action<Guid>)System.Delegate.Combine(this.mOnParticipantLeftDelegate, value);
			}
			remove
			{
				this.mOnParticipantLeftDelegate = (System.Action<Guid>)System.Delegate.Remove(this.mOnParticipantLeftDelegate, value);
			}
		}

		private System.Action<Guid> mOnParticipantLeftDelegate;

		#endregion

	}
}
