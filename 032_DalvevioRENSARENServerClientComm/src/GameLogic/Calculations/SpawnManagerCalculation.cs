/*
 * Spawns a group of characters described by a spawn manager trigger and runs the group's
 * activities. The calculation copies the trigger's group, tag and parallel flag into a result,
 * then resets the trigger's spawn group. When the result applies, SpawnCharacters spawns each
 * agent whose condition holds and runs its on-spawn activities while collecting their
 * visualization. It also queues a move-into-cover result per agent, publishes the visualization,
 * and checks that no agent moved during those activities. Afterwards it publishes spawn moves and
 * tracks the group. The group's own spawn activities then run on the environment entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SpawnManagerCalculation : ASourceCalculation
    {
        public SpawnManagerCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var result = CreateSpawnManagerCalculationResult(activityContext);
            activityContext.ResultBuilder.AddSourceResult(result);
        }

        private static SpawnManagerCalculationResult CreateSpawnManagerCalculationResult(ICalculationParameters activityContext)
        {
            // Direct cast, so a trigger context of any other type throws InvalidCastException
            // here.
            var spawnManagerTrigger = (SpawnManagerTriggerActivityContext) activityContext.SourceWorkspace.TriggerActivityContext;
            var result = new SpawnManagerCalculationResult(activityContext.Source, spawnManagerTrigger.SpawnGroup, spawnManagerTrigger.SpawnManagerTag, activityContext.SourceWorkspace.TriggerActivityContext, spawnManagerTrigger.ParallelVisualization);
            // The group is handed to the result before the trigger's spawn group is reset, so this
            // order must be kept.
            spawnManagerTrigger.ResetSpawnGroup();
            return result;
        }
    }

    public class SpawnManagerCalculationResult : ACalculationResult
    {
        readonly SpawnGroup mSpawnGroup;

        readonly string mSpawnManagerTag;

        readonly ITriggerActivityContext mTriggerActivityContext;
        private readonly bool mParallelVisualization;

        /// <summary>
        /// Copies into a new array on every access, giving callers a snapshot.
        /// </summary>
        public CharacterSpawnInfo[] SpawnInfos
        {
            get { return mSpawnGroup.SpawnInfos.ToArray(); }
        }

        public ActivityRef[] SpawnActivities
        {
            get { return mSpawnGroup.SpawnActivities.ToArray(); }
        }

        public SpawnManagerCalculationResult(Entity target, SpawnGroup spawnGroup, string spawnManagerTag, ITriggerActivityContext triggerActivityContext, bool parallelVisualization)
            : base(target)
        {
            mSpawnGroup = spawnGroup;
            mSpawnManagerTag = spawnManagerTag;
            mTriggerActivityContext = triggerActivityContext;
            mParallelVisualization = parallelVisualization;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Starts as Continue; SpawnCharacters appends the queued cover results to it.
            LogicStateResult result = new LogicStateResult() { Result = ControlFlowResult.Continue };
            SpawnCharacters(gameworldInstance, ref result);
            // Group-level activities run after all agents are spawned, on the environment entity
            // at IntVector2D.Zero.
            RunActivities(gameworldInstance, gameworldInstance.EnvironmentEntity, IntVector2D.Zero, mSpawnGroup.SpawnActivities);
            return result;
        }

        private void SpawnCharacters(IGameworldInstance gameworldInstance, ref LogicStateResult result)
        {
            var spawnedEntities = new List<Entity>();
            var spawnPositions = new List<IntVector2D>();
            IVisualizationQueue visualizationQueue;
            // Chooses between a parallel and a sequential queue for the per-agent visualization
            // batches.
            if (mParallelVisualization)
            {
                visualizationQueue = new ParallelVisualizationQueue();
            }
            else
            {
                visualizationQueue = new VisualizationQueue("");
            }

            foreach (var spawnInfo in mSpawnGroup.SpawnInfos)
            {
                if(spawnInfo.Condition != null)
                {
                    // An entry with a condition is skipped when the StatusValueSystem evaluates it
                    // as false; an entry without one always spawns.
                    if(!gameworldInstance.MetaSystemsContext.StatusValueSystem.Evaluate(spawnInfo.Condition))
                        continue;
                }
                LogicSpawnResult logicSpawnResult;
                // Gathers the visualization produced by this agent's spawn and on-spawn
                // activities; leaving the block disposes it, including through the continue below.
                using (VisualizationItemCollector visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
                {
                    logicSpawnResult = gameworldInstance.EntityService.SpawnAgent(mSpawnGroup.SpawnGroupId, spawnInfo, mSpawnManagerTag, mTriggerActivityContext);
                    // A null spawn result skips the entry without logging.
                    if (logicSpawnResult == null)
                        continue;
                    // Recorded before the on-spawn activities so the check after the loop can
                    // detect any movement.
                    spawnPositions.Add(logicSpawnResult.Entity.GetAgentGridPosition());
                    // On-spawn activities target the configured spawn point, not the recorded grid
                    // position.
                    RunActivities(gameworldInstance, logicSpawnResult.Entity, spawnInfo.SpawnPosition.SpawnPoint, spawnInfo.OnSpawnActivities);
                    visualizationQueue.Enqueue(visualizationItemCollector.FetchVisualizationQueue());
                }
                spawnedEntities.Add(logicSpawnResult.Entity);
                // The cover move is queued on the result rather than executed here.
                result.AddQueued(new MoveIntoCoverCalculationResult(logicSpawnResult.Entity));
            }
            // Published once for all agents, after the loop.
            gameworldInstance.VisualizationPublisher.Publish(visualizationQueue);

            // Both lists are filled in step, so index i refers to the same agent; a mismatch is
            // only logged.
            for (var i = 0; i < spawnedEntities.Count; i++)
            {
                if (spawnedEntities[i].GetAgentGridPosition() != spawnPositions[i])
                {
                    Logger.Default.Error($"Spawnposition for {spawnedEntities[i]} has changed during OnSpawnActivities.");
                }
            }

            gameworldInstance.EntityService.PublishSpawnMoveEvents(spawnedEntities);
            gameworldInstance.SpawnGroupTracker.Track(mSpawnGroup, spawnedEntities);
        }

        /// <summary>
        /// Runs each referenced activity with a fresh TriggerActivityContext built from its number
        /// and string entries. A null list does nothing.
        /// </summary>
        private void RunActivities(IGameworldInstance gameworldInstance, Entity entity, IntVector2D targetPosition, IEnumerable<ActivityRef> activities)
        {
            if(activities == null)
                return;
            foreach (var onSpawnActivity in activities)
            {
                gameworldInstance.ActivitySystem.RunActivity(onSpawnActivity.ActivityId, new TriggerActivityContext(onSpawnActivity.NumberContextEntries, onSpawnActivity.StringContextEntries), entity, targetPosition, null, null);
            }
        }
    }
}
