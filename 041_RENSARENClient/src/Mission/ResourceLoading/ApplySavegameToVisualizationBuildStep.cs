/*
 * Restores visualization-side state from the snapshot storage. Each stored
 * VisualEntityRegistrySnapshot is wrapped in its own ApplyVisualEntitiesSnapshotStateListener on
 * the simulation, so the registry is filled later, when the simulation starts, rather than here.
 * Expected command sequence controller snapshots are applied right away to the mission commands.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Unity.Timelines; 
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    //--------------------------------------------------------------------------
    public class ApplySavegameToVisualizationBuildStep : Mission.AMissionBuildStep
    {
        //--------------------------------------------------------------------------
        public ApplySavegameToVisualizationBuildStep(Mission.MissionBuilderContext context)
            : base(context)
        {
        }

        //--------------------------------------------------------------------------
        public override void Execute()
        {
            // With no stored registry snapshot no listener is added, and the registry keeps its
            // current content.
            foreach (var registrySnap in Context.SnapshotStorage
                .RetrieveAndDelete<VisualEntityRegistrySnapshot>()
                )
            {
                Context.GameworldController.Gameworld.Simulation.
                    AddSimulationStateListener(
                        new ApplyVisualEntitiesSnapshotStateListener(registrySnap, Context.Result.InteractionServices.VisualEntityRegistry));
            }
            // This runs during the step itself, before any of the listeners added above have
            // fired.
            Context.SnapshotStorage.ApplySnapshots<IExpectedCommandSequenceController, ExpectedCommandSequenceControllerSnapshot>(Context.Result.InteractionServices.MissionCommands);

            OnFinishedCallback();
        }
    }
}
