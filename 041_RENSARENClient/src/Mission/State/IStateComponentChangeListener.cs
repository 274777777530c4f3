/*
 * Receives a batch of state changes from the game logic systems.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace RENSAREN.Client.Mission.State
{
    public interface IStateComponentChangeListener
    {
        void OnStateChange( StateChanges changes );
    }
}
