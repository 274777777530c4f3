/*
 * Declares the leaderboard button scene contract, set up with the main menu and player view models
 * and the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonScene
{
	public interface ILeaderboardButtonScene : IUserInterfaceScene
	{
		void SetData(IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel, IUIContext uiContext);
	}
}
