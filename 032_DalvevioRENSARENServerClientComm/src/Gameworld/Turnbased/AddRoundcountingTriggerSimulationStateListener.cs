/*
 * Sets up round counting by registering two periodic activity triggers on the environment entity
 * when the simulation starts. One trigger sets the current round value. The other raises that
 * value at the end of every round. Neither trigger is passed an extra argument, and stopping needs
 * no cleanup.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AddRoundcountingTriggerSimulationStateListener : ISimulationStateListener
    {
        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            ActivityTriggerDefinition incrementDefinition = new ActivityTriggerDefinition();
            incrementDefinition.Activity = GameLogicIDs.TriggerActivities.StartMapSetCurrentRoundValue;
            incrementDefinition.Phases = new [] { TurnPhase.SimulationPrepareStartTurn };
            // Marked one-shot, so it sets the starting round value in a prepare-start-turn phase
            // rather than on every turn.
            incrementDefinition.OneShotTrigger = true;
            gameworldInstance.TriggerSystem.AddPeriodicActivityTrigger(incrementDefinition, gameworldInstance.EnvironmentEntity, null);

            ActivityTriggerDefinition roundCounterIncreaseDefinition = new ActivityTriggerDefinition();
            roundCounterIncreaseDefinition.Activity = GameLogicIDs.TriggerActivities.RaiseRoundValue;
            roundCounterIncreaseDefinition.Phases = new [] { TurnPhase.SimulationEndRound };
            // Not one-shot, so the round value is raised at each SimulationEndRound phase for the
            // whole simulation.
            roundCounterIncreaseDefinition.OneShotTrigger = false;
            gameworldInstance.TriggerSystem.AddPeriodicActivityTrigger(roundCounterIncreaseDefinition, gameworldInstance.EnvironmentEntity, null);
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            //No additional steps needed
        }
    }
}
