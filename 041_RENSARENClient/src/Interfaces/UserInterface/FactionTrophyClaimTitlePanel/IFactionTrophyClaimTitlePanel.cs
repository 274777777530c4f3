/*
 * Declares a claim title panel contract whose SetData receives the next unclaimed achievement and
 * a claiming flag, each as an observable value, together with the UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimTitlePanel
{
	public interface IFactionTrophyClaimTitlePanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IObservableValue<IAchievementViewModel> nextUnclaimedAchievement, IObservableValue<bool> isClaiming, IUIContext uiContext);
	}
}
