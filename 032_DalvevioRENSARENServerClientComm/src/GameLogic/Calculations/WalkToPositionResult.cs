/*
 * Walks an agent along a precomputed path to the activity's target position and records the
 * locomotion visualizations. It then queues follow-up results: cost subtraction when the walk was
 * not interrupted, a move into cover when requested, and a break when the agent died or was
 * interrupted. ApplyLogicStateChanges must run before CreateVisualizationItem, which only returns
 * the captured queue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class WalkToPositionResult : ACalculationResult
    {
        readonly ActivityParameters mParameters;
        readonly bool mAtTheEndMoveIntoCover;
        readonly IPathResult mPath;
        readonly IntVector2D mTargetPosition;

        IVisualizationQueue mVisulizations;

        public WalkToPositionResult(Entity source, IPathResult movementPath, ActivityParameters parameters, bool atTheEndMoveIntoCover = true)
            : base(source)
        {
            mTargetPosition = parameters.TargetPosition;
            mPath = movementPath;
            mParameters = parameters;
            mAtTheEndMoveIntoCover = atTheEndMoveIntoCover;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult{ Result = ControlFlowResult.Continue };

            // A dead or despawned agent returns Continue with nothing queued, so costs, cover and
            // break are all skipped.
            if (Target.IsAgentDeadOrDespawned())
            {
                Logger.Debug.Warning("WalkToPositionResult: Movement aborted, because Target is dead!");
                return result;
            }

            // An agent without a position component counts as not at the target, so the move is
            // attempted. When the agent is already at the target, no movement or visualization is
            // recorded and mVisulizations stays null.
            bool atTarget = Target.HasComponent<IPositionComponent>() && mTargetPosition == Target.GetAgentGridPosition();
            bool hasBeenInterrupted = false;
            if (!atTarget)
            {
                using (var visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
                {
                    // Visualizations produced while the collector is open are fetched before it is
                    // disposed. The returned flag reports whether the move was interrupted.
                    hasBeenInterrupted = gameworldInstance.LocomotionSystem.MoveEntityOnPath(Target, mTargetPosition, mPath, mAtTheEndMoveIntoCover);
                    mVisulizations = visualizationItemCollector.FetchVisualizationQueue();
                }
            }

            if (!hasBeenInterrupted)
            {
                // Instant activities can fire during movement only when they're previewed.
                // In reality they will fire after the movement.
                // Therefore we have to apply the costs for them now, after the movement has ended
                // otherwise the AP would be subtracted in the middle of the movement when previewing.
                var subtractCostResult = new SubtractCostAfterMovementCalculationResult(Target, mParameters);
                result.AddQueued(subtractCostResult);
            }

            // The cover step is queued whether or not the walk was interrupted.
            if (mAtTheEndMoveIntoCover)
            {
                result.AddQueued(new MoveIntoCoverCalculationResult(Target));
            }
            
            // Death is checked again because the agent may have died during the move. The break is
            // queued after the cost and cover results.
            if (Target.IsAgentDeadOrDespawned() || hasBeenInterrupted)
            {
                result.AddQueued(new BreakCalculationResult(Target));
            }

            return result;
        }

        [IgnoreForCoverage]
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return mVisulizations;
        }
    }
}
