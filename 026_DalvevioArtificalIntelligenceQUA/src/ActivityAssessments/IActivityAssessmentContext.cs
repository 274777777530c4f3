/*
 * Contract that activity assessments use to read an agent's view of the world: team-memory
 * snapshot lists, reachable cell sets, hit chances, path queries, movement ranges and
 * per-assessment caches. ActivityAssessmentContext implements it by forwarding to the agent's team
 * memory and the gameworld's systems.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public interface IActivityAssessmentContext
    {
        IGameworldInstance Gameworld { get; }
        IRandomNumberGenerator RandomNumberGenerator { get; }
        List<IAgentSnapshot> InvisibleEnemySnapshots { get; }
        List<IAgentSnapshot> VisibleEnemySnapshots { get; }
        List<IAgentSnapshot> AllAllySnapshots { get; }
        List<IAgentSnapshot> AllEnemySnapshots { get; }
        List<IAgentSnapshot> KnownEnemySnapshots { get; }

        List<IAgentSnapshot> KnownThreatSnapshots { get; }
        List<IAgentSnapshot> AllNeutralSnapshots { get; }
        List<IAgentSnapshot> KnownNeutralSnapshots { get; }
        List<IAgentSnapshot> VisibleNeutralSnapshots { get; }
        ICellPositionSet SprintRangeCellPositionSet { get; }
        ICellPositionSet WalkRangeCellPositionSet { get; }
        List<IAgentSnapshot> AllSnapshots { get; }
        List<IAgentSnapshot> VisibleThreatSnapshots { get; }
        IAIAgent AIAgent { get; set; }
        /// <summary>
        /// Returns the same cache as GetActivityAssessmentCache for the given assessment.
        /// </summary>
        ActivityAssessmentCache this[AnActivityAssessment activityAssessment] { get; }
        float ChanceToHit(IntVector2D attackerPosition, Entity source, int range, float accuracy,
            float toHitModifier, Entity target
        );

        bool IsWithinWalkRange(IntVector2D position);
        /// <summary>
        /// Rebuilds the walk and sprint sets and clears the caches; the range membership checks
        /// rely on it having run at least once.
        /// </summary>
        void Refresh();
        ICellPositionSet GetReachableCellsWithCostLimit(int maxCost, Activity activity);
        float GetRangeWithCostLimit(int maxCost, Activity activity);

        /// <summary>
        /// The default of true applies only to calls made through this interface; the implementing
        /// class declares no default, so direct calls on it must pass the flag.
        /// </summary>
        List<PathResultEntry> GetPath(IntVector2D targetPosition,
            bool exactlyThisPosition = true);

        ActivityAssessmentCache GetActivityAssessmentCache(AnActivityAssessment activityAssessment);

        ITriggerActivityContext GetCachedTriggerActivityContext(AnActivityAssessment activityAssessment,
            AIDynamicTriggerActivityContext aiDynamicTriggerActivityContext
        );

        bool IsWithinSprintRange(IntVector2D position);
        NodeList GetReachability(bool useSprint);

        IGridCell GetGridCellToPosition(IntVector2D position);
        float GetEffectiveWalkRange();
        float GetEffectiveSprintRange();
    }
}
