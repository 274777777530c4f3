/*
 * Exposes the current friends content as an observable collection of other-player view models.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues
{
	public interface ILeagueFriendsSearchManagement
	{
		IObservableCollection<IOtherPlayerViewModel> CurrentContent { get; }
	}
}
