/*
 * Gives a yes-or-no rating by matching the target entity against the context's known threat
 * snapshots; the rated position and activity do not change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Scores 1 when the target is one of the threats the team knows of, else 0.
    /// </summary>
    public class IsThreatActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // A null target scores 0 at once, before any snapshot is scanned; otherwise Any stops
            // at the first snapshot whose Entity equals the target.
            return target != null && context.KnownThreatSnapshots.Any(a => a.Entity == target) ? 1f : 0f;
        }
    }
}
