/*
 * Declares a faction trophy claim panel contract that exposes a logic button and an observable
 * IsClaiming flag. It is set up with the trophy overview and claim queue view models plus the UI
 * context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimPanel
{
	public interface IFactionTrophyClaimPanel : IUserInterfaceBase, IValidProvider
	{
		ILogicButton Button { get; }
		IObservableValue<bool> IsClaiming { get; }
		void SetData(IFactionTrophyOverviewViewModel factionTrophyOverviewViewModel, IFactionTrophyClaimQueueViewModel factionTrophyClaimQueueViewModel, IUIContext uiContext);
	}
}
