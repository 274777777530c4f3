/*
 * Declares a league tier panel contract with three SetData overloads. The full one takes a signup
 * view model, a close callback and UI context, a second takes only the close callback, and a third
 * takes a title string.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;

namespace RENSAREN.Client.Interfaces.UserInterface.LeagueTierPanel
{
	public interface ILeagueTierPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(ILeagueSignupViewModel leagueSignup, Action onClose, IUIContext uiContext);
		void SetData(Action onClose);
		void SetData(string title);
	}
}
