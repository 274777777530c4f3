/*
 * Supplies the player's friends as other-player view models for a league screen. Nothing is loaded
 * until CurrentContent is first read. That read requests player info for all friends and
 * subscribes to friend added and removed events, which then add or remove single entries in the
 * same collection. While the initial load runs, the shared isGenerating flag is true; a failure
 * clears it, shows a localized dialog and logs the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public class LeagueFriendsSearchManagement : ILeagueFriendsSearchManagement
    {
        /// <summary>
        /// The initial load refills this collection, so a pager that shows it follows.
        /// </summary>
        private readonly IObservableCollection<IOtherPlayerViewModel> mCurrentFriends = new ObservableCollection<IOtherPlayerViewModel>(new List<IOtherPlayerViewModel>());

        private readonly IErrorView mError;
        private readonly IAccountSystemCommunication mAccountSystem;
        private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
        /// <summary>
        /// Supplied by the caller, so other views can watch the loading state; it is set true when
        /// the initial request starts and false when that request ends either way.
        /// </summary>
        private readonly IObservableVariable<bool> mIsGenerating;
        private readonly Action<IObservableCollection<IOtherPlayerViewModel>> mSetNewContent;
        private readonly IFriendsListController mFriendsList;
        /// <summary>
        /// Guards CurrentContent so the initial request and the event subscriptions happen only
        /// once.
        /// </summary>
        private bool mHasRequestedInitialList;

        public LeagueFriendsSearchManagement(
            IErrorView error,
            IAccountSystemCommunication accountSystem,
            IOtherPlayerViewModelFactory otherPlayerViewModelFactory,
            IObservableVariable<bool> isGenerating,
            Action<IObservableCollection<IOtherPlayerViewModel>> setNewContent,
            IFriendsListController friendsList)
        {
            mError = error;
            mAccountSystem = accountSystem;
            mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
            mIsGenerating = isGenerating;
            mSetNewContent = setNewContent;
            mFriendsList = friendsList;
        }

        /// <summary>
        /// The first read starts the load and returns the empty placeholder; the loaded list
        /// fills it later.
        /// </summary>
        public IObservableCollection<IOtherPlayerViewModel> CurrentContent
        {
            get
            {
                if (!mHasRequestedInitialList)
                {
                    mHasRequestedInitialList = true;
                    RequestInitialList();
                }
                return mCurrentFriends;
            }
        }

        private void RequestInitialList()
        {
            mIsGenerating.Value = true;
            mAccountSystem.GetPlayerInfos(mFriendsList.Friends).Then(OnInitialFriendsListReceived).OnError(OnFriendsListError);
            // The events are subscribed right after the request is sent, whatever its outcome
            // turns out to be.
            mFriendsList.FriendAdded += OnFriendAdded;
            mFriendsList.FriendRemoved += OnFriendRemoved;
        }

        private void OnFriendRemoved(Guid friend)
        {
            // Friends are matched by AccountHash; an id that is not in the collection is ignored.
            var playerWithGivenFriendId = mCurrentFriends.FirstOrDefaultAotCompatible(f => f.AccountHash == friend);
            if (playerWithGivenFriendId != null)
            {
                mCurrentFriends.Remove(playerWithGivenFriendId);
            }
        }

        private void OnFriendAdded(Guid friend)
        {
            // Each added friend triggers its own player info request; the view model is appended
            // when the request returns, and a failure is only logged.
            mAccountSystem.GetPlayerInfos(friend).Then(info => mCurrentFriends.Add(mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(friend, info.Value)))
                .OnError(p => Logger.Error("LeagueFriendsSearchManagement.OnFriendAdded({0}): {1}", friend, p.Error));
        }

        private void OnInitialFriendsListReceived(Dalvevio.Core.Compatibility.Promises.IPromise<Dictionary<Guid, Dalvevio.Core.Compatibility.Promises.IPromise<PlayerInfo>>> playerInfos)
        {
            // Any friend added to the placeholder before this point is lost when its contents are
            // replaced.
            mCurrentFriends.Collection = ConvertResults(playerInfos);
            // The flag is cleared after the contents are swapped, so the list is already in place
            // when loading indicators stop.
            mIsGenerating.Value = false;
        }

        private ObservableCollection<IOtherPlayerViewModel> ConvertResults(Dalvevio.Core.Compatibility.Promises.IPromise<Dictionary<Guid, Dalvevio.Core.Compatibility.Promises.IPromise<PlayerInfo>>> playerInfos)
        {
            // Creates one view model per dictionary entry, from the friend's Guid key and the
            // value of that entry's inner promise.
            var viewModels =
            playerInfos.Value.Select(info => mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(info.Key, info.Value.Value)).ToList();
            return new ObservableCollection<IOtherPlayerViewModel>(viewModels);
        }

        private void OnFriendsListError(Dalvevio.Core.Compatibility.Promises.IPromise<Dictionary<Guid, Dalvevio.Core.Compatibility.Promises.IPromise<PlayerInfo>>> playerInfos)
        {
            // Cleared first, so loading indicators stop before the dialog opens.
            mIsGenerating.Value = false;

            var errorMessage = LocalizationManager.Instance.TranslateText("league_friend_fail_message");
            var errorTitle = LocalizationManager.Instance.TranslateText("league_friend_fail_title");
            var errorButton = LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton");
            // The dialog's close callback does nothing; the collection is not refilled, and a
            // later read of CurrentContent does not retry, because the request flag is already
            // set.
            mError.ShowErrorMessage(errorMessage, () => { }, errorTitle, errorButton);

            Logger.Error(LogMessage.CreateFromException(playerInfos.Error));
        }
    }
}
