/*
 * Narrows the sorted list from the last-known-position provider to its single nearest entry, so
 * assessments see exactly one target.
 */
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using RENSAREN.Core.Compatibility;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class ClosestLastKnownPositionActivityAssessmentTargetPositionProvider : LastKnownPositionsActivityAssessmentTargetPositionProvider
    {
        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            List<IntVector2D> result = new List<IntVector2D>();
            // The base list is sorted nearest first, so First is the closest fresh record. First
            // throws when no record passes the base filters.
            result.Add(base.GetTargetPositions(activityAssessment, context, activity, target, position).First());
            return result;
        }
    }
}
