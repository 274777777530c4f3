/*
 * Gives the optimal-distance base assessment one target, the squad leader's grid position, or no
 * target when the agent itself leads the squad. The list is cached under "TargetPositions" and
 * built once per cache, and the optimal distance passes through unchanged.
 */
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public class OptimalDistanceSquadLeaderActivityAssessment : AnOptimalDistanceActivityAssessment
    {
        #region Overrides of ATargetPositionActivityAssessment

        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            AssessmentContext.ActivityAssessmentCache cache = context.GetActivityAssessmentCache(this);
            List<IntVector2D> positions;
            if (!cache.Get("TargetPositions", out positions))
            {
                positions = new List<IntVector2D>();
                AISquad squad = context.AIAgent.AISquad;
                // When the agent is the leader the list stays empty, and that empty list is still
                // cached, so the check is not repeated.
                if (squad.SquadLeader != context.AIAgent)
                {
                    positions.Add(squad.SquadLeader.GridPosition);
                }
                cache.CreateNotNull("TargetPositions", positions);
            }
            return positions;
        }

        #endregion

        #region Overrides of AnOptimalDistanceActivityAssessment

        /// <summary>
        /// No squad-specific adjustment is made: an optimal distance of 3 stays 3.
        /// </summary>
        protected override float AdjustOptimalDistance(float originalOptimalDistance, IActivityAssessmentContext context)
        {
            return originalOptimalDistance;
        }

        #endregion
    }
}
