/*
 * Sends each interactive object's current state to the visualization once the simulation starts.
 * SetupExistingInteractiveObjectsBuildStep builds it with the entities it configured and registers
 * it as a simulation state listener. OnStart then asks the gameworld's visualization item factory
 * for one initialize item per qualifying entity and publishes it, while OnStop does nothing.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;


namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    /// Represents the active state of the interactive objects. This can happen depending on their setup after the level was loaded. 
    /// </summary>
    public class ApplyInteractiveObjectVisualState : ISimulationStateListener
    {
        /// <summary>
        /// Only the reference is stored, not a copy, so OnStart walks the same list the build step
        /// filled.
        /// </summary>
        private readonly List<Entity> mExistingInteractiveObjects;

        public ApplyInteractiveObjectVisualState(List<Entity> existingInteractiveObjects)
        {
            mExistingInteractiveObjects = existingInteractiveObjects;
        }

        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            foreach (var entity in mExistingInteractiveObjects)
            {
                InteractiveObjectStateComponent component;
                // Entities without an InteractiveObjectStateComponent, or whose CurrentState is
                // null, are skipped and get no initialize item.
                if (entity.TryGetComponent(out component) && component.CurrentState != null)
                {
                    var setupState = gameworldInstance.VisualizationItemFactory.CreateInitializeInteractiveObjectState(
                        entity, component.CurrentState.Id);
                    gameworldInstance.VisualizationPublisher.Publish(setupState);
                }
            }
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
        }
    }
}
