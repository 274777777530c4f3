/*
 * Starts and ends agent turns and keeps the registered start-turn and end-turn listeners. The
 * presentation system is write-only and is set by the owner.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public interface ITurnObserver
    { 
        void StartTurn(Agent agent);
	    void EndTurn();
        void RegisterStartTurnListener(IStartturnListener listener);
        void RegisterEndTurnListener(IEndturnListener listener);
        IGameworldPresentationSystem GameworldPresentationSystem {set;}
    }
}
