/*
 * Captures the gameworld instance when the simulation starts. When the simulation stops, it runs
 * the SetMinimumViability activity on every player agent that is dead, despawned, unconscious or
 * in shock. OnStart must run before OnStop, because the stop path reads the stored instance.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class SetMinimumViabilityListener : ISimulationStateListener
    {
        private IGameworldInstance mGameworldInstance;

        public void OnStart(IGameworldInstance gameworldInstance, CommandProcessing.ISimulation simulation)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            CheckForUnconsciousMercs();
        }

        private void CheckForUnconsciousMercs()
        {
            // Both tests must hold, so agents that are not player agents are never touched,
            // whatever their state.
            foreach (Entity entity in mGameworldInstance.MetaSystemsContext.EntitySystem.Query(p => p.IsAgentDeadOrDespawnedOrUnconsciousOrInShock() && p.IsPlayerAgent()))
            {
                SetMinimalViable(entity);
            }
        }

        private void SetMinimalViable(Entity entity)
        {
            // Each entity's activity runs inside its own VisualizationUnitCollector scope.
            using (new VisualizationUnitCollector(mGameworldInstance))
            {
                // The entity is passed both as the target and in the later entity slot, at its own
                // grid position, with a zero final argument.
                mGameworldInstance.ActivitySystem.RunActivity(GameLogicIDs.Activities.SetMinimumViability, NullTriggerActivityContext.Instance, entity, entity.GetAgentGridPosition(), entity, null, 0);
            }
        }
    }
}
