/*
 * Runs a player-name search through the account system and shows the outcome in one results
 * collection that lives as long as this object. Search raises the shared generating flag, hands
 * that collection to the owner's pager through the callback, and starts the request. On success,
 * each returned entry becomes a view model from the factory, the list is swapped into the
 * collection's contents, and the flag is cleared. On failure, the flag is cleared, a localized
 * dialog is shown and the exception is logged. The generating flag and the callback belong to the
 * owner, which may share them with other helpers.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    /// <summary>
    /// Runs player-name searches for the league screen. Each search hands the results collection to
    /// the owner through the setNewContent callback, and the finished result set fills it.
    /// </summary>
    public class LeaguePlayerSearchManagement : ILeaguePlayerSearchManagement
    {
        private readonly IErrorView mError;
        private readonly IAccountSystemCommunication mAccountSystem;
        private readonly IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;

        private readonly IObservableVariable<bool> mIsGenerating;

        private readonly Action<IObservableCollection<IOtherPlayerViewModel>> mSetNewContent;

        /// <summary>
        /// Only this one instance is ever used. Only its Collection contents are reassigned, so the
        /// reference given to setNewContent and returned by CurrentResults stays the same across
        /// searches.
        /// </summary>
        private ObservableCollection<IOtherPlayerViewModel> mSearchResults = new ObservableCollection<IOtherPlayerViewModel>(new List<IOtherPlayerViewModel>());
        public IObservableCollection<IOtherPlayerViewModel> CurrentResults => mSearchResults;

        public LeaguePlayerSearchManagement(IErrorView error, IAccountSystemCommunication accountSystem, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IObservableVariable<bool> isGenerating, Action<IObservableCollection<IOtherPlayerViewModel>> setNewContent)
        {
            mError = error;
            mAccountSystem = accountSystem;
            mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
            mIsGenerating = isGenerating;
            mSetNewContent = setNewContent;
        }

        public void Search(string searchString)
        {
            // Cleared again in both the success and the error callback, so a view bound to it
            // shows progress until either reply arrives.
            mIsGenerating.Value = true;
            // Until the reply arrives, the pager shows whatever this collection still holds: the
            // previous search's results, or nothing on the first search.
            mSetNewContent(mSearchResults);
            // Then receives the resolved promise and OnError receives the failed one. Both
            // callbacks read the promise object itself, not an unwrapped value.
            mAccountSystem.SearchForPlayer(searchString)
                          .Then(OnSearchResultsReceived)
                          .OnError(OnSearchError);
        }

        private void OnSearchResultsReceived(IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> playerInfos)
        {
            // The collection is refilled, not replaced, so the pager shows the new set only while
            // it shows the search results, and CurrentResults returns it when the player tab is
            // shown again.
            mSearchResults.Collection = ConvertResults(playerInfos);
            mIsGenerating.Value = false;
        }

        private ObservableCollection<IOtherPlayerViewModel> ConvertResults(IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> playerInfos)
        {
            // Each dictionary entry's inner promise is read directly through Value, and the
            // factory gets the Guid key with that PlayerInfo. The order follows the dictionary's
            // enumeration, and an empty dictionary gives an empty collection.
            var result = playerInfos.Value.Select(info => mOtherPlayerViewModelFactory.CreateViewModelFromPlayerInfo(info.Key, info.Value.Value)).ToList();
            return new ObservableCollection<IOtherPlayerViewModel>(result);
        }

        private void OnSearchError(IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> playerInfos)
        {
            // Cleared before the dialog is built, so the progress indicator stops even while the
            // error is shown.
            mIsGenerating.Value = false;
            var message = LocalizationManager.Instance.TranslateText("league_search_fail_message");
            var title = LocalizationManager.Instance.TranslateText("league_search_fail_title");
            var okButton = LocalizationManager.Instance.TranslateText("OkDialogue_DefaultOkButton");

            // Closing the dialog triggers no further action.
            void Dismiss() {}

            mError.ShowErrorMessage(message, Dismiss, title, okButton);
            Logger.Error(LogMessage.CreateFromException(playerInfos.Error));
        }
    }
}
