/*
 * Declares the league tier start scene contract, configured with a league signup view model and
 * the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartScene
{
	public interface ILeagueTierStartScene : IUserInterfaceScene
	{
		void SetData(ILeagueSignupViewModel leagueSignup, IUIContext uiContext);
	}
}
