/*
 * Moves a target away from a source. When applied, it collects the cells the target can reach with
 * its action points and keeps those within the maximum distance of the source. It ranks them by
 * cover and by distance from the source, picks randomly among the best five, and queues a status
 * change and a walk along a truncated path to the chosen cell. GetDesiredTargetPosition feeds the
 * position to MoveTargetToPosition, which builds the path with GetPath, while CalcScore orders the
 * candidates. Nothing is queued when no cell qualifies.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ScareOffCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Holds the four cardinal directions checked for full cover, so a cell's cover count
        /// ranges from 0 to 4.
        /// </summary>
        private readonly global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.DirectionType[] mDirections;
        private readonly int mMaxDistance;
        private readonly Entity mSource;
        private readonly int mActionPoints;
        private readonly int mMinimumDistanceFromSource;
        private readonly ActivityParameters mActivityParameters;
        /// <summary>
        /// Sets how many top-ranked cells stay in the random draw; fewer are kept when fewer cells
        /// qualify.
        /// </summary>
        private const int MAX_RESULTS = 5;

        public ScareOffCalculationResult(Gameworld.Entities.Entity source, Gameworld.Entities.Entity target, int maxDistance, int actionPoints, int minimumDistanceFromSource, ActivityParameters activityParameters)
            : base(target)
        {
            mActivityParameters = activityParameters;
            mMinimumDistanceFromSource = minimumDistanceFromSource;
            mActionPoints = actionPoints;
            // A maximum distance of zero or less becomes int.MaxValue, which in effect removes the
            // distance filter in GetDesiredTargetPosition.
            mMaxDistance = maxDistance <= 0 ? int.MaxValue : maxDistance;
            mSource = source;
            mDirections = new[] { Gameworld.Levelrepresentation.DirectionType.North, Gameworld.Levelrepresentation.DirectionType.East, Gameworld.Levelrepresentation.DirectionType.South, Gameworld.Levelrepresentation.DirectionType.West };
        }

        public override LogicStateResult ApplyLogicStateChanges(Gameworld.Entities.EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            LogicStateResult result = default(LogicStateResult);

            Entity source = mSource;
            Entity target = Target;
            var desiredTargetPosition = GetDesiredTargetPosition(gameworldInstance, target, source);
            // InvalidVector signals that no reachable cell passed the filters, and the default
            // result is returned with nothing queued.
            if (desiredTargetPosition == global::RENSAREN.Core.Compatibility.Math.IntVector2D.InvalidVector)
            {
                return result;
            }

            if (desiredTargetPosition != target.GetAgentGridPosition())
            {
                result = MoveTargetToPosition(target, desiredTargetPosition, result);
            }

            return result;
        }

        private LogicStateResult MoveTargetToPosition(Entity target, global::RENSAREN.Core.Compatibility.Math.IntVector2D position, LogicStateResult result)
        {
            ActivityParameters activityParameters = mActivityParameters;
            activityParameters.AddTarget(target);
            activityParameters.TargetPosition = position;
            // TargetPosition was just set to the chosen cell, so this leaves the modified look-at
            // position, the modified source position and TargetPosition all equal to that cell.
            SetMatchingPosition(activityParameters, activityParameters.TargetPosition);
            ILocomotionParameters locomotionParameters = activityParameters.GameworldInstance.StaticData.GameData.AILocomotionData.Walk;
            // Action points bound both the path search range and the truncation, matching the cost
            // limit used to pick the cell.
            IPathResult path = GetPath(target, activityParameters.TargetPosition, activityParameters.GameworldInstance, locomotionParameters, mActionPoints, mActionPoints);

            activityParameters.SourceWorkspace.MovementPath = path;
            // The target's standard actions status value is set to the action points, and this
            // change is queued ahead of the walk result.
            SetEntityStatusValueCalculationResult setEntityStatusValueCalculationResult = new SetEntityStatusValueCalculationResult(target, GameLogicIDs.AgentStatusValues.StandardActions, mActionPoints);
            result.AddQueued(setEntityStatusValueCalculationResult);
            WalkToPositionResult walkToPositionResult = new WalkToPositionResult(target, path, activityParameters, true);
            result.AddQueued(walkToPositionResult);
            return result;
        }

        public global::RENSAREN.Core.Compatibility.Math.IntVector2D GetDesiredTargetPosition(IGameworldInstance gameworldInstance, Entity target, Entity source)
        {
            var desiredTargetPosition = gameworldInstance.ReachableRangesCalculator.GetRangeWithCostLimit(target, mActionPoints)
                .ReachableCells
                .Where(p => p != target.GetAgentGridPosition() && p.DistanceTo(source.GetAgentGridPosition()) <= mMaxDistance)
                .OrderBy(p => CalcScore(gameworldInstance.RuntimeGrid, p, source, mMinimumDistanceFromSource))
                .Take(MAX_RESULTS)
                .ToList();
            if (desiredTargetPosition.IsEmpty())
            {
                return global::RENSAREN.Core.Compatibility.Math.IntVector2D.InvalidVector;
            }

            // Shuffling the top candidates with the activity's random number generator makes the
            // choice random among the best cells instead of always the single best. For example,
            // with eight qualifying cells, one of the five best is chosen.
            mActivityParameters.RandomNumberGenerator.RandomizeList(desiredTargetPosition);

            global::RENSAREN.Core.Compatibility.Math.IntVector2D position = desiredTargetPosition[0];
            return position;
        }

        private IPathResult GetPath(Entity entity, global::RENSAREN.Core.Compatibility.Math.IntVector2D targetPosition, IGameworldInstance gameworldInstance, ILocomotionParameters locomotionParameters, int pathFindingRange, int truncationRange)
        {
            var sourceGridPosition = entity.GetAgentGridPosition();

            IPathFinder pathFinder = gameworldInstance.PathFinder;
            var pathCosts = locomotionParameters.GetPathCostCalculations(entity, gameworldInstance);
            ICellValidCondition cellValidCondition = locomotionParameters.GetCellValidCondition(entity);
            var movementRangeCosts = locomotionParameters.GetMovementRangeCostCalculations();
            var linkValidConditions = locomotionParameters.GetLinkValidConditions(entity);
            IPathResult computedPath = pathFinder.FindPath(sourceGridPosition, targetPosition, pathFindingRange, cellValidCondition, pathCosts, movementRangeCosts, linkValidConditions);

            // The locomotion system cuts the found path to the truncation range, and the walk
            // locomotion parameters are attached to the truncated path.
            IPathResult truncatedPath = gameworldInstance.LocomotionSystem.TruncatePath(entity, computedPath, truncationRange);
            truncatedPath.Parameters = locomotionParameters;
            return truncatedPath;
        }

        private static void SetMatchingPosition(ActivityParameters context, global::RENSAREN.Core.Compatibility.Math.IntVector2D matchingCurrentPosition)
        {
            context.SourceWorkspace.ModifiedLookAtPosition = context.TargetPosition;
            context.TargetPosition = matchingCurrentPosition;
            context.SourceWorkspace.ModifiedSourcePosition = matchingCurrentPosition;
        }

        /// <summary>
        /// Lower is better, because the raw score is negated for the ascending OrderBy. Each fully
        /// covered side adds 1, and every unit closer than the minimum distance subtracts 4. With a
        /// minimum of 5, a cell 3 away with two covered sides scores (3 - 5) * 4 + 2 = -6 and
        /// returns 6. A cell 6 away with one covered side returns -1 and ranks first.
        /// </summary>
        private float CalcScore(IRuntimeGrid grid, global::RENSAREN.Core.Compatibility.Math.IntVector2D position, Entity source, float minimumDistanceFromSource)
        {
            float score = 0;
            int coverScore = mDirections.Count(p => grid[position].GetCover(p) == FullCover.Instance);

            float distanceFromSource = position.DistanceTo(source.GetAgentGridPosition());
            if (distanceFromSource < minimumDistanceFromSource)
            {
                float lengthDifference = distanceFromSource - minimumDistanceFromSource;
                score += lengthDifference * 4f;
            }

            score += coverScore;

            return score * -1f;
        }
    }
}
