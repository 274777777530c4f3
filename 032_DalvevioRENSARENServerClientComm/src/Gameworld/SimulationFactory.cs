/*
 * Builds the simulation for a level, choosing a world map simulation or a battle simulation from
 * the level data. Each kind gets its own set of state listeners, and then both get common
 * listeners and the instance's turn-phase systems. The spawn-from-entity-position listener is
 * created once and registered both as an event interest on the gameworld instance and as a
 * simulation state listener.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
    using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;

    public class SimulationFactory : ISimulationFactory
    {
        public ISimulation CreateSimulation(IGameworldInstance gameworldInstance, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator)
        {
            ISimulation simulation;
            // One shared instance, so events received through the gameworld and simulation state
            // callbacks reach the same object.
            var spawnFromEntityPositionSimulationStateListener = new SpawnFromEntityPositionSimulationStateListener();
            gameworldInstance.AddEventInterest(spawnFromEntityPositionSimulationStateListener);

            if (levelData.IsWorldMap)
            {
                simulation = new WorldMapSimulation(gameworldInstance, randomNumberGenerator);
                simulation.AddSimulationStateListener(new SpawnInventoryItemsSimulationStateListener());
                simulation.AddSimulationStateListener(new AddWorldMapSpawnSimulationStateListener());
                simulation.AddSimulationStateListener(spawnFromEntityPositionSimulationStateListener);
                // Only the world map adds the mercenaries resting system as a turn-phase listener,
                // resolved from the gameworld instance.
                simulation.AddTurnPhaseListener(gameworldInstance.Get<IMercenariesRestingActionSystem>());
            }
            else
            {
                simulation = new BattleSimulation(gameworldInstance, randomNumberGenerator);
                simulation.AddSimulationStateListener(spawnFromEntityPositionSimulationStateListener);
                // Battle-only listeners take their data from the level: its world objects, and the
                // level data itself for interactive object creation.
                simulation.AddSimulationStateListener(new AddWorldObjectivesListener(levelData.WorldObjects));
                simulation.AddSimulationStateListener(new SpawnInventoryItemsSimulationStateListener());
                simulation.AddSimulationStateListener(new AddMovementUpdateTriggerSimulationStateListener());
                simulation.AddSimulationStateListener(new AddInteractiveObjectCreationSimulationStateListener(levelData));
                simulation.AddSimulationStateListener(new SetMinimumViabilityListener());
            }

            // Registered for both kinds, after the kind-specific ones.
            simulation.AddSimulationStateListener(new AddRoundcountingTriggerSimulationStateListener());
            simulation.AddSimulationStateListener(new AddCheckIfMissionEndedTriggerSimulationStateListener(levelData));
            // Seven systems of the gameworld instance listen to turn phases in either kind, added
            // in this order.
            simulation.AddTurnPhaseListener(gameworldInstance.ActionSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.CooldownSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.ConcealmentSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.DetectionSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.NoiseSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.SkillSystem);
            simulation.AddTurnPhaseListener(gameworldInstance.GameworldPresentationSystem);

            return simulation;
        }
    }
}
