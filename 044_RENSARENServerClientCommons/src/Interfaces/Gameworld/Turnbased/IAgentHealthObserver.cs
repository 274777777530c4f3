/*
 * Offers two update passes that take no arguments, one for live-state components and one for death
 * triggers.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public interface IAgentHealthObserver
    {
        void UpdateLiveStateComponents();
        void UpdateDeathTriggers();
    }
}
