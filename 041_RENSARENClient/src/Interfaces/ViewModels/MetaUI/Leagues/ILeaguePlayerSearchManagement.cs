/*
 * Runs a player search from a search string and publishes the results as an observable collection
 * of other-player view models.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues
{
    public interface ILeaguePlayerSearchManagement
    {
		IObservableCollection<IOtherPlayerViewModel> CurrentResults { get; }
		void Search(string searchString);
    }
}
