/*
 * Declares the league tier end scene contract, whose SetData takes only a league signup view
 * model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndScene
{
	public interface ILeagueTierEndScene : IUserInterfaceScene
	{
		void SetData(ILeagueSignupViewModel leagueSignup);
	}
}
