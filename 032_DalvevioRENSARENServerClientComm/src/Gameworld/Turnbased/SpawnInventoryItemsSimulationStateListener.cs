/*
 * Runs the SpawnInventoryItems activity on the environment entity once, when the simulation
 * starts, inside a visualization publishing scope; stopping does nothing.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class SpawnInventoryItemsSimulationStateListener : ISimulationStateListener
    {
        [UsedImplicitly]
        public SpawnInventoryItemsSimulationStateListener()
        {
        }

        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            // The activity runs inside this scope, which ends when the using block is left, even
            // if the activity throws.
            using (new VisualizationUnitPublisher(gameworldInstance))
            {
                NullTriggerActivityContext context = NullTriggerActivityContext.Instance;
                // Uses the shared null context instance, since no trigger caused this run.
                gameworldInstance.ActivitySystem.RunTriggerActivity(GameLogicIDs.Activities.SpawnInventoryItems, context, gameworldInstance.EnvironmentEntity);
            }
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
        }
    }
}
