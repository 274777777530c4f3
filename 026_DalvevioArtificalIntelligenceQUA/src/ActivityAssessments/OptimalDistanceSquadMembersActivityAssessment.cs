/*
 * Gives the optimal-distance base assessment the grid positions of every squad member except the
 * leader and the agent. The list is cached under "TargetPositions", and the optimal distance is
 * left unchanged.
 */
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public class OptimalDistanceSquadMembersActivityAssessment : AnOptimalDistanceActivityAssessment
    {
        #region Overrides of ATargetPositionActivityAssessment

        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            AssessmentContext.ActivityAssessmentCache cache = context.GetActivityAssessmentCache(this);
            List<IntVector2D> positions;
            if (!cache.Get("TargetPositions", out positions))
            {
                // The agent is excluded by matching its entity. For a squad of leader, agent and
                // two others, the list holds those two positions; for only a leader and the agent,
                // it is empty.
                positions = context.AIAgent.AISquad.Where(a => !a.IsSquadLeader()).Where(a => a.Entity != context.AIAgent.Entity).Select(a => a.GridPosition).ToList();
                cache.CreateNotNull("TargetPositions", positions);
            }
            return positions;
        }

        #endregion

        #region Overrides of AnOptimalDistanceActivityAssessment

        protected override float AdjustOptimalDistance(float originalOptimalDistance, IActivityAssessmentContext context)
        {
            return originalOptimalDistance;
        }

        #endregion
    }
}
