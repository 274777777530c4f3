/*
 * Rebuilds the visuals of carried bodies. The build step only registers a
 * RestoreCarriedEntitiesStateListener. When the simulation starts, the listener goes over the
 * entities that hold a CarriedEntityComponent. For each body with a carrier it publishes three
 * items in order: spawn the carrier at the body's grid position and view direction, despawn the
 * carrier, then play the body pick-up by the carrier.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Savegames;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    //--------------------------------------------------------------------------
    public class RestoreCarriedBodiesBuildStep : Mission.AMissionBuildStep
    {
        //--------------------------------------------------------------------------
        public RestoreCarriedBodiesBuildStep(Mission.MissionBuilderContext context)
            : base(context)
        {
        }

        //--------------------------------------------------------------------------
        public override void Execute()
        {
            // The listener keeps this gameworld and uses it in OnStart instead of the
            // gameworldInstance argument.
            Context.GameworldController.Gameworld.Simulation.AddSimulationStateListener(new RestoreCarriedEntitiesStateListener(Context.GameworldController.Gameworld));
            OnFinishedCallback();
        }
    }

    //--------------------------------------------------------------------------
    public class RestoreCarriedEntitiesStateListener : ISimulationStateListener
    {
        //--------------------------------------------------------------------------
        public RestoreCarriedEntitiesStateListener(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworld)
        {
            this.mGameworld = gameworld;
        }

        //--------------------------------------------------------------------------
        public void OnStart(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            // All queues are published inside one VisualizationQueueScope named after the
            // listener, which is disposed after the last pair.
            using ( var scope = new VisualizationQueueScope( nameof(RestoreCarriedEntitiesStateListener) ) )
            {
                // Key is the carried body; the component's Entity is its carrier.
                foreach (var kvp in mGameworld.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<CarriedEntityComponent>())
                {
                    Entity body = kvp.Key;
                    Entity carrier = kvp.Value.Entity;
                    // Pairs with a null carrier or body are skipped, so nothing is spawned or
                    // picked up for them.
                    if (carrier != null && body != null)
                    {
                        // A fresh queue per pair keeps its three items together and in this order
                        // in a single publish.
                        var queue = new VisualizationQueue();
                        // The carrier is spawned where the body stands and faces the body's view
                        // direction, with an empty perception result.
                        queue.Add( mGameworld.VisualizationItemFactory.CreateCharacterSpawnItem( new CharacterSpawnVisualizationData( carrier, PerceptionResult.Empty, body.GetAgentGridPosition(), body.GetAgentViewDirection() ) ) );
                        queue.Add( mGameworld.VisualizationItemFactory.CreateDespawnVisualEntityVisualizationItem( carrier, true ) );
                        queue.Add( mGameworld.VisualizationItemFactory.CreateBodyPickUpVisualizationItem( body, carrier ) );
                        // Two carried bodies give two separate queues of three items each.
                        mGameworld.VisualizationPublisher.Publish(queue);
                    }
                }
            }
        }

        //--------------------------------------------------------------------------
        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
        }

        //--------------------------------------------------------------------------
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance mGameworld;
    }
}
