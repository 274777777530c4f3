/*
 * Declares a disposable dialog panel that is given the reward screen state, a continue button and
 * its handler.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;

namespace RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel
{
	public interface IMatchesPlayedDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// The continue button is created by the caller and passed in. continueAction uses the
		/// mouse-event signature, receiving the clicked element and MouseActionEventArgs.
		/// </summary>
		void SetData( IRewardScreenStateViewModel rewardScreenStateViewModel, ILogicButton continueButton, Action<ILogicElement, MouseActionEventArgs> continueAction, IUIContext uiContext );
	}
}
