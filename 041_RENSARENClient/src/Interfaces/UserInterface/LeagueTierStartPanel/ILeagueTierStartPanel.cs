/*
 * Declares a league tier start panel contract configured with a league signup view model and two
 * callbacks, one for closing and one for signing up.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartPanel
{
	public interface ILeagueTierStartPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILeagueSignupViewModel leagueSignup, Action onCloseCallback, Action onSignupCallback);
	}
}
