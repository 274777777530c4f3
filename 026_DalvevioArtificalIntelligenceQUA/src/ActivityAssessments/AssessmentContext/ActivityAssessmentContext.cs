/*
 * Gives an AI agent's activity assessments one object for querying the world: team-memory snapshot
 * lists, reachable cell sets, hit chances, paths and per-assessment caches. Snapshot lists are
 * read through AIAgent.AITeam.AITeamMemory on every access. Walk and sprint ranges and the caches
 * are state held here, and only Refresh rebuilds them. Refresh must run before IsWithinWalkRange,
 * IsWithinSprintRange or the two range-set properties are used, because the range fields stay null
 * until then. Movement queries choose between the Walk and Run locomotion parameters from the
 * game's static AI locomotion data.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext
{
    public class ActivityAssessmentContext : IActivityAssessmentContext
    {
        /// <summary>
        /// Read from the agent passed to the constructor; assigning a different AIAgent later does
        /// not change this field.
        /// </summary>
        readonly AIAgentContextDataComponent mAgentContextDataComponent;
        readonly IGameworldInstance mGameworldInstance;

        public ActivityAssessmentContext(IAIAgent aiAgent, IGameworldInstance gameworldInstance,
            IRandomNumberGenerator randomNumberGenerator)
        {
            RandomNumberGenerator = randomNumberGenerator;
            AIAgent = aiAgent;
            mAgentContextDataComponent = AIAgent.AIAgentContext.AIAgentContextDataComponent;
            mGameworldInstance = gameworldInstance;
        }

        /// <summary>
        /// Settable; the snapshot properties and the movement and path queries use whatever agent
        /// is current at call time.
        /// </summary>
        public IAIAgent AIAgent { get; set; }
        public IRandomNumberGenerator RandomNumberGenerator { get; }
        /// <summary>
        /// Each snapshot property passes straight through to AIAgent.AITeam.AITeamMemory and is
        /// evaluated on every read, not stored here.
        /// </summary>
        public List<IAgentSnapshot> AllSnapshots => AIAgent.AITeam.AITeamMemory.AllSnapshots;
        public List<IAgentSnapshot> InvisibleEnemySnapshots => AIAgent.AITeam.AITeamMemory.InvisibleEnemySnapshots;
        public List<IAgentSnapshot> VisibleEnemySnapshots => AIAgent.AITeam.AITeamMemory.VisibleEnemySnapshots;

        public List<IAgentSnapshot> AllEnemySnapshots => AIAgent.AITeam.AITeamMemory.AllEnemySnapshots;
        public List<IAgentSnapshot> AllAllySnapshots => AIAgent.AITeam.AITeamMemory.AllAllySnapshots;
        public List<IAgentSnapshot> KnownEnemySnapshots => AIAgent.AITeam.AITeamMemory.KnownEnemySnapshots;
        public List<IAgentSnapshot> KnownThreatSnapshots => AIAgent.AITeam.AITeamMemory.KnownThreatSnapshots;
        public List<IAgentSnapshot> VisibleThreatSnapshots => AIAgent.AITeam.AITeamMemory.VisibleThreatSnapshots;
        public List<IAgentSnapshot> AllNeutralSnapshots => AIAgent.AITeam.AITeamMemory.AllNeutralSnapshots;
        public List<IAgentSnapshot> KnownNeutralSnapshots => AIAgent.AITeam.AITeamMemory.KnownNeutralSnapshots;
        public List<IAgentSnapshot> VisibleNeutralSnapshots => AIAgent.AITeam.AITeamMemory.VisibleNeutralSnapshots;

        public IGameworldInstance Gameworld => mGameworldInstance;

        /// <summary>
        /// Null until Refresh has run; afterwards it holds the sprint set from the most recent
        /// Refresh.
        /// </summary>
        public ICellPositionSet SprintRangeCellPositionSet => mSprintRange;

        public ICellPositionSet WalkRangeCellPositionSet => mWalkRange;

        /// <summary>
        /// Returns 0 without line of sight, 0 for melee out of reach, and otherwise accuracy minus
        /// the cover penalty minus 0.1 per unit beyond range, clamped to 0..1.
        /// </summary>
        public float ChanceToHit(IntVector2D attackerPosition, Entity source, int range, float accuracy,
            float toHitModifier, Entity target)
        {
            IntVector2D targetPosition = target.GetAgentGridPosition();
            EntityHeight attackerEyeHeight = EntityHeight.FromEntityRoot(source);
            EntityHeight targetEyeHeight = EntityHeight.FromEntityRoot(target);

            LosEntity attacker = new LosEntity(attackerPosition, attackerEyeHeight);
            LosEntity targetEntity = new LosEntity(targetPosition, targetEyeHeight);

            // With no line of sight within range, distance and cover are never considered.
            if (!mGameworldInstance.LineOfSightEvaluator.Evaluate(attacker, targetEntity, range))
            {
                return 0;
            }

            float distance = attackerPosition.CalculateCustomDistance(targetPosition);

            // Checked before the distance penalty so melee attacks cannot score a reduced but
            // nonzero chance from too far away.
            if (IsMeleeSituationAndOutOfRange(range, distance))
            {
                return 0;
            }

            float distanceModifier = 0;

            // Only distance past the nominal range is penalised: range 5 at distance 7 gives (7 -
            // 5) * 0.1 = 0.2.
            if (distance > range)
            {
                distanceModifier = (distance - range) * 0.1f;
            }

            // Example: accuracy 0.8, cover penalty 0.2 and distance modifier 0.2 give 0.4; a
            // negative result becomes 0.
            float cthPenalty = mGameworldInstance.CoverSystem.DetermineCover(attackerPosition, target).CTHPenalty;
            return MathExtensions.Clamp(accuracy - cthPenalty - distanceModifier, 0f, 1f);
        }

        /// <summary>
        /// A range of 1 or less counts as melee, and then any distance over 1 makes this true:
        /// range 1 at distance 1.5 gives true, so ChanceToHit returns 0.
        /// </summary>
        protected static bool IsMeleeSituationAndOutOfRange(int range, float distance)
        {
            return range <= 1 && distance > 1;
        }

        /// <summary>
        /// Throws a NullReferenceException if Refresh has not yet set the walk range.
        /// </summary>
        public bool IsWithinWalkRange(IntVector2D position)
        {
            return mWalkRange.Contains(position);
        }

        /// <summary>
        /// Computed anew on each call from the Run or Walk data, unlike the walk and sprint sets
        /// that Refresh caches.
        /// </summary>
        public NodeList GetReachability(bool useSprint)
        {
            ILocomotionParameters parameters = useSprint
                ? mGameworldInstance.StaticData.GameData.AILocomotionData.Run
                : mGameworldInstance.StaticData.GameData.AILocomotionData.Walk;

            NodeList reachability =
                mGameworldInstance.ReachableRangesCalculator.GetReachabilty(AIAgent.Entity, parameters);
            return reachability;
        }

        /// <summary>
        /// Off-grid positions return null instead of indexing the runtime grid.
        /// </summary>
        public IGridCell GetGridCellToPosition(IntVector2D position)
        {
            if (!mGameworldInstance.RuntimeGrid.IsPositionOnGrid(position))
            {
                return null;
            }

            return mGameworldInstance.RuntimeGrid[position];
        }

        /// <summary>
        /// Walk and sprint ranges differ only in the locomotion parameters passed, Walk here and
        /// Run below.
        /// </summary>
        public float GetEffectiveWalkRange()
        {
            return mGameworldInstance.LocomotionSystem.GetEffectiveMovementRange(AIAgent.Entity,
                mGameworldInstance.StaticData.GameData.AILocomotionData.Walk);
        }

        public float GetEffectiveSprintRange()
        {
            return mGameworldInstance.LocomotionSystem.GetEffectiveMovementRange(AIAgent.Entity,
                mGameworldInstance.StaticData.GameData.AILocomotionData.Run);
        }

        /// <summary>
        /// Uses the key "ActivityContext" inside the given assessment's own cache, and the factory
        /// converts the dynamic context for the current agent; Refresh clears these caches.
        /// </summary>
        public ITriggerActivityContext GetCachedTriggerActivityContext(AnActivityAssessment activityAssessment,
            AIDynamicTriggerActivityContext aiDynamicTriggerActivityContext)
        {
            return GetActivityAssessmentCache(activityAssessment).CreateOrGet<ITriggerActivityContext>(
                "ActivityContext", () => { return aiDynamicTriggerActivityContext.ToTriggerActivityContext(AIAgent); });
        }


        public bool IsWithinSprintRange(IntVector2D position)
        {
            return mSprintRange.Contains(position);
        }

        /// <summary>
        /// Both sets are assigned only by Refresh.
        /// </summary>
        private ICellPositionSet mSprintRange;
        private ICellPositionSet mWalkRange;

        /// <summary>
        /// Holds one ActivityAssessmentCache per assessment; Refresh clears all of them.
        /// </summary>
        readonly ActivityAssessmentCaches mActivityAssessmentCaches = new ActivityAssessmentCaches();

        /// <summary>
        /// Clears the caches first so results from the previous state are not reused. It then asks
        /// for reachable ranges twice: with Walk parameters keeping only WalkRange, and with Run
        /// parameters keeping only SprintRange.
        /// </summary>
        public void Refresh()
        {
            mActivityAssessmentCaches.Clear();
            ReachableRanges reachabilities =
                mGameworldInstance.ReachableRangesCalculator.GetReachableRanges(AIAgent.Entity,
                    mGameworldInstance.StaticData.GameData.AILocomotionData.Walk);
            mWalkRange = reachabilities.WalkRange;
            reachabilities =
                mGameworldInstance.ReachableRangesCalculator.GetReachableRanges(AIAgent.Entity,
                    mGameworldInstance.StaticData.GameData.AILocomotionData.Run);
            mSprintRange = reachabilities.SprintRange;
        }

        /// <summary>
        /// Caps the distance by both the action-point budget and the effective movement range for
        /// the activity, then asks for the cells within it.
        /// </summary>
        public ICellPositionSet GetReachableCellsWithCostLimit(int maxCost, Activity activity)
        {
            float rangeWithLimitCost = GetRangeWithCostLimit(maxCost, activity);

            // Example: AP allow 8 and the effective range is 6, so 6 is used; a negative
            // AP-derived range becomes 0.
            float distanceToUse = Math.Max(0, Math.Min(rangeWithLimitCost,
                mGameworldInstance.LocomotionSystem.GetEffectiveMovementRange(AIAgent.Entity, activity)));
            return mGameworldInstance.ReachableRangesCalculator.GetRangeWithCostLimit(AIAgent.Entity, distanceToUse);
        }

        /// <summary>
        /// Converts an action-point budget into a movement distance for the given activity.
        /// </summary>
        public float GetRangeWithCostLimit(int maxCost, Activity activity)
        {
            return mGameworldInstance.LocomotionSystem.GetMovementRangeFromAp(AIAgent.Entity, activity, maxCost);
        }


        /// <summary>
        /// Searches a path from the agent's grid cell to the target. If none is found and
        /// exactlyThisPosition is false, it retries toward nearby free positions.
        /// </summary>
        public List<PathResultEntry> GetPath(IntVector2D targetPosition, bool exactlyThisPosition)
        {
            // Default locomotion parameters supply the cost calculations and validity conditions
            // used for every search attempt below.
            LocomotionParameters parameters = new LocomotionParameters();

            Entity entity = AIAgent.Entity;
            IntVector2D startPosition = entity.GetAgentGridPosition();

            IPathFinder pathFind = mGameworldInstance.PathFinder;
            List<IPathCostCalculation> pathCostCalculations = parameters.GetPathCostCalculations(entity,
                mGameworldInstance);

            // The requested target cell always passes the validity check, even if the inner
            // condition rejects it; the fallback targets tried below get no such exemption.
            var cellValidCondition = new SpecialCellValid(parameters.GetCellValidCondition(entity),
                targetPosition);

            List<IPathCostCalculation> costCalculations = parameters.GetMovementRangeCostCalculations();

            List<ILinkValidCondition> linkValidCondition = parameters.GetLinkValidConditions(entity);
            // Search budget for each FindPath call, including every retry.
            int maxCheckCount = 200;
            IPathResult res = pathFind.FindPath(startPosition, targetPosition, maxCheckCount,
                cellValidCondition, pathCostCalculations, costCalculations, linkValidCondition);

            // An empty result means no path. With exactlyThisPosition false, up to 50 alternatives
            // are tried, each taken as the closest free position around the previous candidate
            // rather than the original target.
            if (res.Count == 0)
            {
                if (!exactlyThisPosition)
                {
                    IntVector2D lastTryPosition = targetPosition;
                    for (int i = 0; i < 50; i++)
                    {
                        IntVector2D newTargetPosition =
                            mGameworldInstance.RuntimeGrid.GetClosestFreePositionWithoutOriginal(lastTryPosition,
                                false, linkValidCondition);
                        res = pathFind.FindPath(startPosition, newTargetPosition, maxCheckCount,
                            cellValidCondition,
                            pathCostCalculations,
                            costCalculations, linkValidCondition);
                        if (res.Count > 0)
                        {
                            break;
                        }

                        lastTryPosition = newTargetPosition;
                    }
                }
            }

            // Returns the entries of the last search attempted, which can be empty if every
            // attempt failed.
            return res.Entries.ToList();
        }

        /// <summary>
        /// The indexer forwards here, so both routes reach the same per-assessment cache.
        /// </summary>
        public ActivityAssessmentCache GetActivityAssessmentCache(AnActivityAssessment activityAssessment)
        {
            return mActivityAssessmentCaches[activityAssessment];
        }

        public ActivityAssessmentCache this[AnActivityAssessment activityAssessment]
        {
            get { return GetActivityAssessmentCache(activityAssessment); }
        }

        /// <summary>
        /// Condition wrapper that accepts one fixed position and defers every other cell to the
        /// inner condition.
        /// </summary>
        private class SpecialCellValid : ICellValidCondition
        {
            private ICellValidCondition mInnerCondition;
            private IntVector2D mIgnoredPosition;

            public SpecialCellValid(ICellValidCondition innerCondition, IntVector2D ignoredPosition)
            {
                mInnerCondition = innerCondition;
                mIgnoredPosition = ignoredPosition;
            }

            public bool IsFulfilledBy(IRuntimeGridCell testee)
            {
                if (testee.Position == mIgnoredPosition)
                {
                    return true;
                }

                return mInnerCondition.IsFulfilledBy(testee);
            }
        }
    }
}
