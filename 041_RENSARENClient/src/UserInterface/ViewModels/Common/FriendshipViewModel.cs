/*
 * Tracks the friendship state between the local user and one other player. ChangeState toggles
 * between Friend and NoFriend. It first sets Transition while the add or remove request runs, and
 * on failure it restores the earlier state and shows a localized error dialog. Success is not
 * handled on the promise: the friends list's FriendAdded/FriendRemoved events for this player set
 * the final state and log a statistics event. Dispose detaches both handlers.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Statistics;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class FriendshipViewModel : IFriendshipViewModel, IDisposable
    {
        private readonly IFriendsListController mFriendsList;
        private readonly IErrorView mErrorView;

        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;

        /// <summary>
        /// Holds one of Self, Friend, NoFriend or Transition. Self is set only at construction.
        /// </summary>
        private readonly IObservableVariable<FriendshipState> mState;
        private readonly Guid mOtherPlayer;
        private IStatisticsLogger mStatisticsLogger;

        public FriendshipViewModel(Guid otherPlayer, IFriendsListController friendsList, IErrorView errorView, bool isOwnAccount,
                                   IAccountMetaDataViewModel accountMetaDataViewModel, IStatisticsLogger statisticsLogger)
        {
            mStatisticsLogger = statisticsLogger;
            mOtherPlayer = otherPlayer;
            mFriendsList = friendsList;
            mErrorView = errorView;
            mAccountMetaDataViewModel = accountMetaDataViewModel;
            // If isOwnAccount is true, the state is Self even when IsFriend reports true.
            mState = new ObservableFriendshipState(CalculateInitialState(friendsList.IsFriend(otherPlayer), isOwnAccount));
            mFriendsList.FriendAdded += OnFriendAdded;
            mFriendsList.FriendRemoved += OnFriendRemoved;
        }

        private static FriendshipState CalculateInitialState(bool isFriend, bool isOwnAccount)
        {
            if (isOwnAccount)
                return FriendshipState.Self;
            return isFriend ? FriendshipState.Friend : FriendshipState.NoFriend;
        }

        private void OnFriendRemoved(Guid friend)
        {
            // Events for other players are ignored. This handler also moves the state out of
            // Transition after a successful remove.
            if (friend == mOtherPlayer)
            {
                mState.Value = FriendshipState.NoFriend;
                SendFriendStatusChangedStatisticsEvent(friend, "FRIEND_REMOVED");
            }
        }

        private void OnFriendAdded(Guid friend)
        {
            if (friend == mOtherPlayer)
            {
                // Also resolves Transition after a successful add, because ChangeState attaches
                // only an error handler.
                mState.Value = FriendshipState.Friend;
                SendFriendStatusChangedStatisticsEvent(friend, "FRIEND_ADDED");
            }
        }

        private void SendFriendStatusChangedStatisticsEvent(Guid friend, string eventName)
        {
            // All values are read when the event fires, so total-friends reflects the list after
            // the change as the controller reports it.
            var eventParameters = new Dictionary<string, object>();
            eventParameters.Add("friend-accountId", friend);
            eventParameters.Add("total-friends", mFriendsList.AmountOfFriends);
            eventParameters.Add("current-level", mAccountMetaDataViewModel.Level.Value);
            eventParameters.Add("sc-balance", mAccountMetaDataViewModel.SoftCurrency.Value);
            var message = new StatisticsMessage() { EventName = eventName, EventParameters = eventParameters};
            mStatisticsLogger.LogEvent(message);
        }

        public IObservableValue<FriendshipState> State
        {
            get { return mState; }
        }

        public void ChangeState()
        {
            // Self and Transition fall through untouched, so clicks while a request is pending do
            // nothing.
            switch (mState.Value)
            {
                case FriendshipState.Friend:
                    mState.Value = FriendshipState.Transition;
                    // The error callback puts the state back to Friend so the user can try again.
                    mFriendsList.RemoveFriend(mOtherPlayer).OnError(p =>
                        {
                            HandleError(p, "OkDialogue_FriendRemoveError_Message", "OkDialogue_FriendRemoveError_Title");
                            mState.Value = FriendshipState.Friend;
                        });
                    break;
                case FriendshipState.NoFriend:
                    mState.Value = FriendshipState.Transition;
                    // The error callback puts the state back to NoFriend.
                    mFriendsList.AddFriend(mOtherPlayer).OnError(p =>
                        {
                            HandleError(p, "OkDialogue_FriendAddError_Message", "OkDialogue_FriendAddError_Title");
                            mState.Value = FriendshipState.NoFriend;
                        });
                    break;
            }
        }

        private void HandleError(Dalvevio.Core.Compatibility.Promises.IPromise<Dalvevio.Core.Compatibility.Promises.Nothing> result, string messageId, string titleId)
        {
            // Logs messageId together with the error before anything is shown.
            Logger.Error("FriendshipViewModel.HandleError({0}): {1}", messageId, result.Error.ToString());

            // A MaxFriendsReachedException wrapped as the inner exception replaces the caller's
            // message and title with the max-friends texts. The dialog's callback does nothing.
            if (result.Error.InnerException is Metagameplay.Friends.MaxFriendsReachedException)
            {
                mErrorView.ShowErrorMessage(
                    Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText("OkDialogue_MaxFriends_Message"),
                    () => { },
                    Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText("OkDialogue_MaxFriends_Title"));

            }
            else
            {
                // Any other error shows the localized texts for the ids passed in by ChangeState.
                mErrorView.ShowErrorMessage(
                    Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(messageId),
                    () => { },
                    Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(titleId));
            }
        }

        public void Dispose()
        {
            // After this, friend list events no longer update mState or log statistics.
            mFriendsList.FriendAdded -= OnFriendAdded;
            mFriendsList.FriendRemoved -= OnFriendRemoved;
        }

    }
}
