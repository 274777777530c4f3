/*
 * Declares a paged player search view model with a friends tab and a player search tab. It holds a
 * writable search string, observable flags for previous page, next page and generating, and a
 * collection of suggested challengees. It is IDisposable.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues
{
    public interface ILeaguePlayerSearchViewModel : IDisposable
    {
        void NextPage();
        void PreviousPage();
        IObservableValue<bool> HasPreviousPage { get; }
        IObservableValue<bool> HasNextPage { get; }
        IObservableCollection<IOtherPlayerViewModel> SuggestedChallengees { get; }
    	IObservableVariable<string> SearchString { get; }
        IObservableValue<bool> IsGenerating { get; }
        IObservableValue<bool> IsFriendsTabActive { get; }
        IObservableValue<bool> IsPlayerSearchTabActive { get; }
        void Search();
        void SwitchToFriends();
        void SwitchToPlayerSearch();
    	void ClearSearch();
    }
}
