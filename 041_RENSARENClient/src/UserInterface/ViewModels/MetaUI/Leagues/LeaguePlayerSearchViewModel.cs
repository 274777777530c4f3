/*
 * Backs a league screen with two tabs, player search and friends, that share one pager. Each tab
 * has a helper that owns its own result collection. This view model points the pager's
 * ObservedCollection at one of them and exposes the pager's current page as SuggestedChallengees.
 * The player tab is active at start. The switch methods keep the two tab flags opposite, and a
 * switch to the tab already shown changes nothing. Both helpers share the generating flag, so a
 * view bound to IsGenerating sees either helper's progress.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public class LeaguePlayerSearchViewModel : ILeaguePlayerSearchViewModel, IDisposable
    {
        private readonly IPagingViewModel<IOtherPlayerViewModel> mPagingViewModel;
        private readonly IObservableVariable<string> mSearchString;
        private readonly IObservableVariable<bool> mIsGenerating;
        private readonly IObservableVariable<bool> mIsFriendsTabActive;
        private readonly IObservableVariable<bool> mIsPlayerSearchTabActive;
        private readonly ILeaguePlayerSearchManagement mPlayerSearch;
        private readonly ILeagueFriendsSearchManagement mFriendsSearch;

        public IObservableValue<bool> HasPreviousPage => mPagingViewModel.HasPreviousPage;
        public IObservableValue<bool> HasNextPage => mPagingViewModel.HasNextPage;

        public LeaguePlayerSearchViewModel(IAccountSystemCommunication accountSystem, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IPagingViewModel<IOtherPlayerViewModel> pagingViewModel, IErrorView error, Interfaces.Metagameplay.Friends.IFriendsListController friendsList)
        {
            mPagingViewModel = pagingViewModel;
            // Starts empty. The view binds to it, and its value is read only when Search runs.
            mSearchString = new ObservableString(string.Empty);
            mIsGenerating = new ObservableBool(false);
            mIsFriendsTabActive = new ObservableBool(false);
            // The player search tab starts as the active one, matching the false friends flag
            // above.
            mIsPlayerSearchTabActive = new ObservableBool(true);

            // The pager observes this empty collection until the first Search or tab switch hands
            // it a helper's collection.
            mPagingViewModel.ObservedCollection = new ObservableCollection<IOtherPlayerViewModel>(new List<IOtherPlayerViewModel>());

            // Both search helpers share mIsGenerating and SetNewContent; a reply fills its own
            // collection and changes the pager only while the pager shows that collection.
            mPlayerSearch = new LeaguePlayerSearchManagement(error, accountSystem, otherPlayerViewModelFactory, mIsGenerating, SetNewContent);
            mFriendsSearch = new LeagueFriendsSearchManagement(error, accountSystem, otherPlayerViewModelFactory, mIsGenerating, SetNewContent, friendsList);
        }

        /// <summary>
        /// The only place the pager's collection is replaced. Both helpers receive it as their
        /// callback.
        /// </summary>
        private void SetNewContent(IObservableCollection<IOtherPlayerViewModel> content)
        {
            mPagingViewModel.ObservedCollection = content;
        }

        public void NextPage()
        {
            mPagingViewModel.Next();
        }

        public void PreviousPage()
        {
            mPagingViewModel.Previous();
        }

        /// <summary>
        /// Only the pager's current page, not the full result set of the shown collection.
        /// </summary>
        public IObservableCollection<IOtherPlayerViewModel> SuggestedChallengees => mPagingViewModel.Content;

        public IObservableVariable<string> SearchString => mSearchString;

        public IObservableValue<bool> IsGenerating => mIsGenerating;

        public IObservableValue<bool> IsFriendsTabActive => mIsFriendsTabActive;

        public IObservableValue<bool> IsPlayerSearchTabActive => mIsPlayerSearchTabActive;

        public void Search()
        {
            // Always runs the player search, whichever tab is active. That helper passes its own
            // collection to SetNewContent when it starts.
            mPlayerSearch.Search(mSearchString.Value);
        }

        public void SwitchToFriends()
        {
            // Switching to the tab already shown returns before touching the flags or the pager.
            if (mIsFriendsTabActive.Value)
            {
                return;
            }

            // The player flag is cleared before the friends flag is set, so bindings never see
            // both true at once.
            mIsPlayerSearchTabActive.Value = false;
            mIsFriendsTabActive.Value = true;
            SetNewContent(mFriendsSearch.CurrentContent);
        }

        public void ClearSearch()
        {
            // Points the pager at the friends helper's current content and leaves the tab flags as
            // they are.
            SetNewContent(mFriendsSearch.CurrentContent);
        }

        public void SwitchToPlayerSearch()
        {
            if(mIsPlayerSearchTabActive.Value)
            {
                return;
            }

            mIsFriendsTabActive.Value = false;
            mIsPlayerSearchTabActive.Value = true;
            // Returns the same collection the last Search filled, so the last player results
            // appear again.
            SetNewContent(mPlayerSearch.CurrentResults);
        }

        public void Dispose()
        {
            DisposeOldResults();
        }

        private void DisposeOldResults()
        {
            // Disposes each view model on the pager's current page only. Apply runs the action for
            // each item.
            SuggestedChallengees.Apply(c => c.Dispose());
        }
    }
}
