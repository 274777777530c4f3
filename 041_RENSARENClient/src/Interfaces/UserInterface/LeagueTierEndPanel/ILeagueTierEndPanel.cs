/*
 * Declares a league tier end panel contract with two SetData overloads. One takes a league signup
 * view model and the other a tier change view model, and each also takes a close callback.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndPanel
{
	public interface ILeagueTierEndPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILeagueSignupViewModel leagueSignup, Action closeCallback);
		void SetData(ILeagueTierChangeViewModel leagueTierChange, Action closeCallback);
	}
}
