/*
 * Builds the two selection states, active and disabled, each holding a reference back to this
 * manager, and keeps both told which entity is the active agent.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Picker;
using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;

public class SelectionStateManager : ISelectionStateManager
{
    public SelectionStateManager(IMissionInstance missionInstance, IActionVerificator actionVerificator,
        IAreaOfEffectAnchorController aoeController)
    {
        // The active state gets a factory that carries the action verificator, mission instance
        // and area-of-effect anchor controller it uses to build its states.
        ActiveSelection = new ActiveSelection(this, 
            new ActiveSelectionStateFactory(actionVerificator, missionInstance, aoeController), missionInstance);
        DisabledSelection = new DisabledSelection(this);
    }

    public ISelectionState ActiveSelection { get; private set; }

    public ISelectionState DisabledSelection { get; private set; }

    public void SetActiveAgent(IVisualEntity activeEntity)
    {
        DisabledSelection.SetActiveAgent(activeEntity);
        ActiveSelection.SetActiveAgent(activeEntity);
    }
}
