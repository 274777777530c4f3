/*
 * Restores simulation-side state from the context's snapshot storage and then reports the step
 * finished. Trigger system, tile trigger controller and simulation snapshots are applied in that
 * order. Each stored load-game action is then applied to the gameworld, and the agent entity queue
 * is emptied when the storage holds a GameWasLoadedFromSavegame entry.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Savegames;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    /// <summary>
    /// Applies a savegame, described through the snapshots
    /// </summary>
    public class ApplySavegameBuildStep : Mission.AMissionBuildStep
    {
        public ApplySavegameBuildStep(Mission.MissionBuilderContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            var gameworld = Context.GameworldController.Gameworld;
            Context.SnapshotStorage.ApplySnapshots<ITriggerSystem, TriggerSystemSnapshot>(gameworld.TriggerSystem);
            Context.SnapshotStorage.ApplySnapshots<ITileTriggerController, TileTriggerControllerSnapshot>(gameworld.TileTriggerController);
            Context.SnapshotStorage.ApplySnapshots<ISimulation, SimulationSnapshot>(gameworld.Simulation);
            foreach (var loadGameAction in Context.SnapshotStorage.RetrieveAndDelete<ILoadGameAction>())
            {
                loadGameAction.Apply(gameworld);
            }
            // The queue is cleared only when GameWasLoadedFromSavegame is present; otherwise it is
            // left unchanged.
            if (Context.SnapshotStorage.Contains<GameWasLoadedFromSavegame>()) {
				Context.GameworldController.Gameworld.AgentEntityQueue.Clear();
            }
            OnFinishedCallback();
        }
    }
}
