/*
 * Turns friend-list events and received challenges into a stream of notification view models shown
 * one at a time. Each event starts an asynchronous player-info lookup through the account system,
 * and a NotificationInfo is queued only when that lookup succeeds, so items enter the queue in the
 * order their lookups complete. CurrentNotification holds at most one notification. A new item
 * appears on its own only when nothing is showing; otherwise it waits until Next is called.
 * Dispose detaches the event handlers and the challenge observer that the constructor registers.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class NotificationCenterViewModel : INotificationCenterViewModel, IChallengeRequestObserver
    {
        [NotNull]
        private readonly IFriendsListController mFriendsList;
        /// <summary>
        /// Used only to fetch player info before an item is queued.
        /// </summary>
        private readonly IAccountSystemCommunication mAccountSystem;
        /// <summary>
        /// Null when the three-argument constructor is used. Every use checks for null, so in that
        /// case no challenge notifications are produced.
        /// </summary>
        private readonly IChallengeController mChallengeController;

        [NotNull]
        private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;

        [NotNull]
        private readonly Queue<NotificationInfo> mQueuedNotifications = new Queue<NotificationInfo>();

        /// <summary>
        /// Backing store for CurrentNotification. Only Next assigns it; outside code gets read-only
        /// access through the property.
        /// </summary>
        [NotNull]
        private readonly Dalvevio.Unity.NGUI.DataBinding.IObservableVariable<INotificationViewModel> mCurrentNotification =
            new ObservableNotificationViewModel();

        /// <summary>
        /// Account ids that have already produced an added-as-friend notification. Nothing removes
        /// entries, so a repeated WasAddedAsFriend for the same id is ignored for the rest of this
        /// instance's life.
        /// </summary>
        [NotNull]
        private readonly List<Guid> mReceivedAddFriendNotifications = new List<Guid>();

        /// <summary>
        /// Builds a center without challenge support by passing a null challenge controller.
        /// </summary>
        public NotificationCenterViewModel(IFriendsListController friendsList, IAccountSystemCommunication accountSystem,
            IOtherPlayerViewModelFactory otherPlayerViewModelFactory)
            : this(friendsList, accountSystem, otherPlayerViewModelFactory, null)
        {
        }

            public NotificationCenterViewModel(IFriendsListController friendsList, IAccountSystemCommunication accountSystem,
            IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IChallengeController challengeController)
        {
            mFriendsList = friendsList;
            mAccountSystem = accountSystem;
            mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
            mChallengeController = challengeController;

            // These subscriptions keep this instance attached to the friends list until Dispose
            // removes them.
            mFriendsList.WasAddedAsFriend += OnWasAddedAsFriend;
            mFriendsList.FriendAdded += OnFriendAdded;
            mFriendsList.FriendRemoved += OnFriendRemoved;

            if (mChallengeController != null)
            {
                mChallengeController.AddObserver(this);
            }
        }

        private void OnFriendRemoved([NotNull] Guid friend)
        {
            FetchAndQueueNotification(friend, "notification_friendremoved", NotificationType.Friend);
        }

        // Needs to fetch player info and wait for the info to return before being added to the notification queue.
        private void FetchAndQueueNotification(Guid friend, string notificationText, NotificationType type)
        {
            // The outer OnError logs a failure of the batch request, and the inner one logs a
            // failure of the single player's result. In either case nothing is queued. On success,
            // the requested id is looked up in the returned map.
            mAccountSystem.GetPlayerInfos(new[] { friend })
                .Then(p => p.Value[friend].Then(info => EnqueueNotification(friend, info.Value, notificationText, type))
                                .OnError(e => Logger.Error("NotificationCenterViewModel.FetchAndQueueNotification(guid: {0}, text: {1}, type: {2}): {3}",
                                                            friend, notificationText, type, e.Error)))
                .OnError(e => Logger.Error("NotificationCenterViewModel.FetchAndQueueNotification(guid: {0}, text: {1}, type: {2}): {3}",
                                             friend, notificationText, type, e.Error));
        }

        private void OnFriendAdded([NotNull] Guid friend)
        {
            FetchAndQueueNotification(friend, "notification_friendadded", NotificationType.Friend);
        }

        [NotNull]
        public Dalvevio.Unity.NGUI.DataBinding.IObservableValue<INotificationViewModel> CurrentNotification
        {
            get { return mCurrentNotification; }
        }

        private void OnWasAddedAsFriend([NotNull] Guid friend)
        {
            // Duplicate filtering applies only to this event. FriendAdded and FriendRemoved queue
            // a notification every time.
            if (mReceivedAddFriendNotifications.Contains(friend))
                return;

            mReceivedAddFriendNotifications.Add(friend);
            FetchAndQueueNotification(friend, "notification_addedasfriend", NotificationType.Friend);
        }

        private void EnqueueNotification(Guid friend, [NotNull] PlayerInfo playerInfo, [NotNull] string textId, NotificationType type)
        {
            mQueuedNotifications.Enqueue(new NotificationInfo(friend, playerInfo, textId, type));

            // Example: with an empty queue and nothing shown, the first item brings the count to 1
            // and is shown at once. If A is already showing when B arrives, the count is 1 but the
            // current value is not null, so B waits until Next is called.
            if (mQueuedNotifications.Count == 1 && CurrentNotification.Value == null)
                Next();
        }

        public void Next()
        {
            // Clearing first means a call to Next with an empty queue just hides the current item
            // and leaves CurrentNotification null.
            if (mCurrentNotification.Value != null)
            {
                Observable.Dispose(mCurrentNotification);
                mCurrentNotification.Value = null;
            }

            if (mQueuedNotifications.Count > 0)
            {
                var notification = mQueuedNotifications.Dequeue();
                // The player view model created here is passed to the NotificationViewModel, and
                // that object's Dispose disposes it.
                var sourcePlayer = mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(notification.AccountId, notification.PlayerInfo);
                mCurrentNotification.Value = new NotificationViewModel(sourcePlayer, notification.TextId, notification.Type);
            }
        }

        public void Dispose()
        {
            mFriendsList.WasAddedAsFriend -= OnWasAddedAsFriend;
            mFriendsList.FriendAdded -= OnFriendAdded;
            mFriendsList.FriendRemoved -= OnFriendRemoved;

            if (mChallengeController != null)
            {
                mChallengeController.RemoveObserver(this);
            }
        }

        private class NotificationInfo
        {
            public readonly PlayerInfo PlayerInfo;
            public readonly Guid AccountId;
            public readonly string TextId;
            public readonly NotificationType Type;

            public NotificationInfo(Guid accountId, PlayerInfo playerInfo, string textId, NotificationType type)
            {
                AccountId = accountId;
                PlayerInfo = playerInfo;
                TextId = textId;
                Type = type;
            }
        }

        /// <summary>
        /// Only OnChallengeReceived produces a notification. The other observer callbacks do
        /// nothing.
        /// </summary>
        public void OnInvitationDeclined(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
        }

        public void OnChallengeReceived(IChallengeRequest challengeRequest)
        {
            // The notification shows the player info for the request's ChallengeeGuid.
            FetchAndQueueNotification(challengeRequest.ChallengeeGuid, "notification_challengereceived", NotificationType.Challenge);
        }

        public void OnChallengeCancelled(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeInvitationAccepted(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeAborted(IChallengeRequest challengeRequest, ChallengeRequestAbortCode abortCode)
        {
        }

        public void OnChallengeSent(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeRemoved(IChallengeRequest challengeRequest)
        {
        }

        public void OnChallengeeAcceptedInvitation(IChallengeRequest challengeRequest)
        {
        }
    }
}
