/*
 * Turns one chat channel's traffic into bindable UI state: a capped, ordered message list, a set
 * of participant IDs, an online count and join/leave events. Incoming messages, and outgoing ones
 * echoed locally, are queued on arrival, and each then waits for an asynchronous avatar and name
 * lookup. Results reach Messages strictly in arrival order, even when lookups finish out of order.
 * Participant changes come from a subscription on the channel description and are diffed against
 * the last known user list. Dispose ends both the message and the participant subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
	internal class ChatChannelViewModel : IChatChannelViewModel, IChatChannelParticipantsEvents, IDisposable
	{
		private readonly IChannel mChannel;
		private readonly ChatData mChatData;
		private readonly ISession mSession;
		/// <summary>
		/// Messages in arrival order that are not yet shown; only the head may be added to Messages
		/// next.
		/// </summary>
		private readonly Queue<TextMessage> mTextMessageStream = new Queue<TextMessage>();

		/// <summary>
		/// Chat messages whose lookup finished before an earlier message's lookup did, keyed by
		/// their source message until the queue head reaches them.
		/// </summary>
		private readonly IDictionary<TextMessage, ChatMessage> mDelayedAddActions =
			new Dictionary<TextMessage, ChatMessage>(new AotCompatibleComparer<TextMessage>());

		private readonly IMasterImageRemoteLookupUtility mMasterImageLookup;
		private readonly IObservableVariable<int> mUsersOnline = new ObservableInt();
		private readonly IObservableCollection<ChatMessage> mMessages = new ObservableCollection<ChatMessage>(new List<ChatMessage>());

		private readonly IObservableCollection<Guid> mParticipants =
			new ObservableCollection<Guid>(new HashSet<Guid>(new AotCompatibleComparer<Guid>()));
		
		private readonly int mMessageLimit;
		private readonly IDisposable mUserCountHandler;
		/// <summary>
		/// Users from the previous participant snapshot, used as the baseline for the next diff.
		/// </summary>
		private List<IUser> mKnownUsers;
		private Action<Guid> mOnParticipantJoinedDelegate;
		private Action<Guid> mOnParticipantLeftDelegate;

		public ChatChannelViewModel(ChatData chatData, ISession session, IMasterImageRemoteLookupUtility masterImageLookup,
			int messageLimit, IChannel channel)
		{
			mChannel = channel;
			mChatData = chatData;
			mSession = session;
			mMasterImageLookup = masterImageLookup;
			mMessageLimit = messageLimit;

			// Seeds the baseline and the participant set from the current list without raising
			// join events; mInitialized stays false, so the first change callback is also silent.
			mKnownUsers = mChannel.Description.Participants.ToList();

			mKnownUsers.Select(u => u.AccountId).Apply(mParticipants.Add);

			mUserCountHandler = mChannel.Description.Participants.SubscribeForChanges(OnParticipantsChanged);

			mChannel.MessageReceived += OnHandleIncomingMessage;

			mInitialized = false;
		}

		private void OnParticipantsChanged(IObservableEnumerable<IUser> users)
		{
			// The online count is set only here, so it reflects the latest change callback rather
			// than the constructor's snapshot.
			mUsersOnline.Value = users.Count();
			// Events are raised from the second callback on, while the first only syncs the set.
			// Example: known {A, B}, now {B, C}: A is removed and reported as left, then C is
			// added and reported as joined.
			HandleJoinAndLeave(users, mInitialized);
			mKnownUsers = users.ToList();
			mInitialized = true;
		}

		private void HandleJoinAndLeave(IObservableEnumerable<IUser> users, bool useEvents)
		{
			HandleLeavingUsers(mKnownUsers.Except(users, new AotCompatibleComparer<IUser>()), useEvents);
			HandleJoiningUsers(users.Except(mKnownUsers, new AotCompatibleComparer<IUser>()), useEvents);
		}

		private void HandleJoiningUsers(IEnumerable<IUser> usersJoining, bool useEvents)
		{
			foreach (var user in usersJoining)
			{
				mParticipants.Add(user.AccountId);
				if (useEvents)
					if (mOnParticipantJoinedDelegate != null) mOnParticipantJoinedDelegate(user.AccountId);
			}
		}

		private void HandleLeavingUsers(IEnumerable<IUser> usersLeaving, bool useEvents)
		{
			foreach (var user in usersLeaving)
			{
				mParticipants.Remove(user.AccountId);
				if (useEvents)
					if (mOnParticipantLeftDelegate != null) mOnParticipantLeftDelegate(user.AccountId);
			}
		}

		private bool mInitialized;

		public string Name
		{
			get { return mChannel.Description.Name; }
		}

		public IObservableValue<int> UsersOnline
		{
			get { return mUsersOnline; }
		}

		public IObservableCollection<ChatMessage> Messages
		{
			get { return mMessages; }
		}

		public IObservableCollection<Guid> Participants
		{
			get { return mParticipants; }
		}

		public IPromise<Nothing> SendMessage(string message)
		{
			// Null or empty text sends nothing and returns an already resolved promise.
			if (string.IsNullOrEmpty(message))
				return new Promise<Nothing>().Set(new Nothing());

			var messageDto = new TextMessage(message)
			{
				ChannelId = mChannel.Description.Name,
				FromUserId = mSession.AccountId,
				SenderLocalTime = DateTime.Now,
				SenderUtcTime = DateTime.UtcNow,
				ServerTimestamp = DateTime.Now
			};

			// Echoes the message locally through the same queue, so it is ordered with incoming
			// messages and marked as own, since FromUserId is the session account.
			OnHandleIncomingMessage(null, new MessageReceivedEventArgs(messageDto));

			return mChannel.SendMessage(message);
		}

		public IPromise<Nothing> SendPredefinedMessage(int index)
		{
			// SingleOrDefault throws if more than one entry has this index; no match yields a
			// resolved promise without sending anything.
			var predefinedMessage = mChatData.PredefinedChatMessageData.SingleOrDefault(p => p.Index == index);

			if (predefinedMessage == null)
			{
				return new Promise<Nothing>().Set(new Nothing());
			}

			return SendMessage(LocalizationManager.Instance.TranslateText(predefinedMessage.Message));
		}

		public void Dispose()
		{
			Logger.Info("ChatChannelViewModel.Dispose(): Disposing ChatChannelViewModel");
			mChannel.Dispose();
			mChannel.MessageReceived -= OnHandleIncomingMessage;
			mUserCountHandler.Dispose();
		}

		private void AddChatMessage(ChatMessage message)
		{
			Messages.Add(message);

			// Trims the oldest entry once the cap is passed: with a limit of 50, the 51st message
			// removes the first. Only one entry is removed per add.
			if (Messages.Count() > mMessageLimit)
				Messages.Remove(Messages.First());
		}

		public event Action<Guid> OnParticipantJoined
		{
			add { mOnParticipantJoinedDelegate += value; }
			remove { mOnParticipantJoinedDelegate -= value; }
		}

		public event Action<Guid> OnParticipantLeft
		{
			add { mOnParticipantLeftDelegate += value; }
			remove { mOnParticipantLeftDelegate -= value; }
		}

		private void OnHandleIncomingMessage(object sender, MessageReceivedEventArgs e)
		{
			mTextMessageStream.Enqueue(e.Message);

			// Enqueued before the lookup so the queue fixes display order; a failed lookup still
			// shows the message with an empty avatar and name, so later messages are not held
			// back.
			mMasterImageLookup.GetDataFor(e.Message.FromUserId).Then(p =>
			{
				HandleMessageAdding(e.Message, p.Value.MasterImage, p.Value.DisplayName);
			})
			.OnError(error =>
			{
				Logger.Error(LogMessage.CreateFromException(error.Error));
				HandleMessageAdding(e.Message, string.Empty, string.Empty);
			});
		}

		private void HandleMessageAdding(TextMessage message, string icon, string name)
		{
			var chatMessage = new ChatMessage
			{
				AvatarImage = icon,
				DisplayName = name,
				Text = message.Text,
				IsOwnMessage = message.FromUserId == mSession.AccountId
			};
			// Example: A then B arrive, and B's lookup finishes first. B is not the head, so it is
			// parked. When A finishes, it is shown and dequeued, and the loop below releases B.
			if (mTextMessageStream.Peek() == message)
			{
				AddChatMessage(chatMessage);
				mTextMessageStream.Dequeue();
			}
			else
			{
				mDelayedAddActions.Add(message, chatMessage);
			}

			ChatMessage delayedChatMessage;
			// Drains parked messages while the head has one, stopping at the first head that is
			// still waiting on its lookup.
			while (mTextMessageStream.Count > 0)
			{
				if (mDelayedAddActions.TryGetValue(mTextMessageStream.Peek(), out delayedChatMessage))
				{
					AddChatMessage(delayedChatMessage);
					mDelayedAddActions.Remove(mTextMessageStream.Dequeue());
				}
				else
					break;
			}
		}
	}
}
