/*
 * Declares a level-up title panel contract with show, hide and general animation setup methods.
 * The show setup takes an update dispatcher and two writable observable flags, one for showing and
 * one for hiding the reward title.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel
{
	public interface ILevelUpTitlePanel : IUserInterfaceBase, IValidProvider
	{
		void SetupLevelUpAnimationShow(IUpdateDispatcher updateDispatcher, IObservableVariable<bool> showRewardTitleObservable, IObservableVariable<bool> hideRewardTitleObservable);
		void SetupLevelUpAnimationHide();
		void SetupLevelUpAnimationGeneral();
	}
}
