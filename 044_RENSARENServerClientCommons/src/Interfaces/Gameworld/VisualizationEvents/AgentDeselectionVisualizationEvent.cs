/*
 * Deselection event for visualization; its effect feedback starts as the shared empty instance and
 * can be replaced later.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class AgentDeselectionVisualizationEvent
    {
        public IEffectFeedback EffectFeedback { get; set; }

        public AgentDeselectionVisualizationEvent()
        {
            EffectFeedback = EmptyEffectFeedback.Instance;
        }
    }
}
