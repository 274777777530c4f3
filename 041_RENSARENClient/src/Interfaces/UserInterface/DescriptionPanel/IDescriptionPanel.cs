/*
 * Declares a mission description panel contract. SetData takes the mission view model, a function
 * mapping a character view model to a skill view model, an alternate anchor, an observable
 * tooltip-open flag and the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.DescriptionPanel
{
	public interface IDescriptionPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(
			IMissionViewModel mission,
			Func<ICharacterViewModel, ISkillViewModel> skillGetter,
			IAnchorWrapper alternateAnchor,
			IObservableValue<bool> isTooltipOpen,
			IUIContext uiContext
		);
	}
}
