/*
 * Declares a level-up panel contract that exposes a logic button. It has a SetData taking the
 * level-up scene view model and three animation setup methods, one each for the show, hide and
 * general phases.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.LevelUpPanel
{
	public interface ILevelUpPanel : IUserInterfaceBase, IValidProvider
	{
		ILogicButton Button { get; }
		/// <summary>
		/// The show setup takes an update dispatcher and the view model, plus an observable boolean
		/// it can only read and a writable showRewardTitle variable.
		/// </summary>
		void SetupLevelUpAnimationShow(IUpdateDispatcher updateDispatcher, ILevelUpSceneViewModel viewModel, IObservableValue<bool> observable, IObservableVariable<bool> showRewardTitle);
		void SetupLevelUpAnimationHide();
		void SetupLevelUpAnimationGeneral();
		void SetData(ILevelUpSceneViewModel viewModel);
	}
}
