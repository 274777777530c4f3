/*
 * Declares a turn timer panel bound to a timer view model and to observables for visibility, turn
 * order and spawn selection, plus a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.TurnTimerPanel
{
    public interface ITurnTimerPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ITimerViewModel viewModel, IObservableValue<bool> isVisible, IObservableValue<ITurnOrderViewModel> turnOrder, IObservableValue<ISpawnSelectionViewModel> spawnSelection, IUIContext uiContext);
    }
}
