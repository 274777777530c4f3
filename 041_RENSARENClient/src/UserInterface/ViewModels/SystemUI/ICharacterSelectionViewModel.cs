/*
 * Declares the shared character selection screen: observable available agents, current selected
 * agent and can-confirm flag, plus SetSelectedAgent. Both the campaign start and select-last
 * selection interfaces build on it.
 */
#region Using Directives


using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface ICharacterSelectionViewModel : IVisibilityControllableViewModel
    {
        IObservableValue<bool> CanConfirm { get; }
        IObservableCollection<ICharacterSelectionAgentViewModel> AvailableAgents { get; }
        IObservableValue<ICharacterSelectionAgentViewModel> CurrentSelectedAgent { get; }

        void SetSelectedAgent(ICharacterSelectionAgentViewModel agentViewModel);
    }
}
