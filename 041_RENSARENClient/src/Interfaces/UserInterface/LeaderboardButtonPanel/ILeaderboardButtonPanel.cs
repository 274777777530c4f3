/*
 * Declares a leaderboard button panel contract configured with the main menu and player view
 * models plus UI context. These are the same inputs that ILeaderboardButtonScene takes.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonPanel
{
	public interface ILeaderboardButtonPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel, IUIContext uiContext);
	}
}
