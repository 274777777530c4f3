/*
 * Declares a trophies frame panel contract. It is set up with an achievement list, a paging view
 * model over achievements, a layout grid and UI context, and it opens a faction tab by its
 * unsigned 64-bit ID.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesFramePanel
{
	public interface IFactionTrophiesFramePanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IAchievementListViewModel achievementListViewModel, IPagingViewModel<IAchievementViewModel> pagingViewModel, ILogicGrid layoutGrid, IUIContext uiContext);
		void OpenFactionTab(ulong factionID);
	}
}
