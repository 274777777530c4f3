/*
 * Adds a MovementUpdateTrigger for the gameworld instance to its trigger system when the
 * simulation starts, and needs no cleanup on stop.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AddMovementUpdateTriggerSimulationStateListener : ISimulationStateListener
    {
        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            gameworldInstance.TriggerSystem.AddTrigger(new MovementUpdateTrigger(gameworldInstance));
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            //No additional steps needed
        }
    }
}
