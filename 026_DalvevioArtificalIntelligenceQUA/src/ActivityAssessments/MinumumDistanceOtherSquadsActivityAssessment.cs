/*
 * Gives the minimum-distance base assessment one target per other non-empty squad in the agent's
 * team, namely that squad's centre of gravity, and builds the list once per cache.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public class MinumumDistanceOtherSquadsActivityAssessment : AMinimumDistanceActivityAssessment
    {
        #region Overrides of AMinimumDistanceActivityAssessment

        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            // The list is built only on a cache miss under the key "TargetPositions", so later
            // calls sharing the cache get the same list.
            AssessmentContext.ActivityAssessmentCache cache = context.GetActivityAssessmentCache(this);
            List<IntVector2D> positions;
            if (!cache.Get("TargetPositions", out positions))
            {
                AISquad squad = context.AIAgent.AISquad;
                // The agent's own squad and empty squads are skipped, so the list is empty when no
                // other squad has members.
                positions = squad.AITeam.GetSquads(true)
                                  .Where(s => s != squad && s.Any())
                                  .Select(a => a.CenterOfGravity)
                                  .ToList();
                cache.CreateNotNull("TargetPositions", positions);
            }
            return positions;
        }

        #endregion
    }
}
