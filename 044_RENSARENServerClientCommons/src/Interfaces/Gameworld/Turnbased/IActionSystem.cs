/*
 * Reports and consumes an agent's actions by GameworldActionType, and is notified as an
 * IStartturnListener when an agent's turn starts.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public interface IActionSystem:IStartturnListener
    {
	    ActionScope ConsumeRemainingActions(Agent agent, GameworldActionType actions);
	    bool IsActionAvailable(Agent agent, GameworldActionType actions);
    }
}
