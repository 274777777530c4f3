/*
 * Receives turn phase callbacks; PrepareStartTurn and StartTurn both get a StartTurnEvent, and
 * separate events cover continuing and ending.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public interface ITurnPhaseListener
    {
        void PrepareStartTurn(StartTurnEvent @event);
        void StartTurn(StartTurnEvent @event);
        void ContinueTurn(ContinueTurnEvent @event);
        void EndTurn(EndTurnEvent @event);
    }
}
