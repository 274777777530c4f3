/*
 * Exposes the active and disabled selection states and takes the current active agent.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISelectionStateManager
    {
        ISelectionState ActiveSelection { get; }
        ISelectionState DisabledSelection { get; }

        void SetActiveAgent(IVisualEntity activeEntity);
    }
}
