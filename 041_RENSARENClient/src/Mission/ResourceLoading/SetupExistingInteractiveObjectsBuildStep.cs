/*
 * Configures entities already in the world whose UniqueIdComponent matches one of the level's
 * interactive object definitions. Matches are looked up by id in a dictionary built from the
 * level. Each match is set up through the gameworld's entity service while inventory initialize
 * operations are suspended. The matched entities are then handed to an
 * ApplyInteractiveObjectVisualState listener, so their state is shown when the simulation starts.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    // This Build Step takes all entities with an UniqueIdComponent and configures the entity according to its corresponding interactive object description
    public class SetupExistingInteractiveObjectsBuildStep : Mission.AMissionBuildStep
    {
        public SetupExistingInteractiveObjectsBuildStep(Mission.MissionBuilderContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            // ToArray fixes the list of entity and id pairs before any setup runs.
            var existingUniqueElements = Context.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<UniqueIdComponent>().ToArray();
            // ToDictionary throws if two definitions share the same UnqiueId, so ids in the level
            // must be distinct.
            var interactiveObjectDict = Context.Level.InteractiveObjects
                .ToDictionary(io => io.UnqiueId);
            var existingInteractionObjects = new List<Entity>();
            using (Context.MetaSystemsContext.InventorySystem.SuspendInitializeOperations())
            {
                foreach (var existingElement in existingUniqueElements)
                {
                    InteractiveObjectDefinition definition;
                    // Entities whose id has no definition are neither set up nor passed to the
                    // visual state listener.
                    if (interactiveObjectDict.TryGetValue(existingElement.Value.Id, out definition))
                    {
                        existingInteractionObjects.Add(existingElement.Key);
                        // Need to use GameworldController to access actual world instead of construction pahase world (CommonSetupGameworldBuildStep::Execute)
                        Context.GameworldController.Gameworld.EntityService.SetupInteractiveObjectFromDefinition(existingElement.Key, definition);
                    }
                }
            }
            Context.GameworldController.Gameworld.Simulation.AddSimulationStateListener(new ApplyInteractiveObjectVisualState(existingInteractionObjects));
            OnFinishedCallback();
        }
    }
}
