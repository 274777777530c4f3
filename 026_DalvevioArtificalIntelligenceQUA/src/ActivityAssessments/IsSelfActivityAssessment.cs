/*
 * Scores 1 when the assessed target is the agent's own entity and 0 otherwise; activity and cell
 * are ignored.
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
    /// Scores 1 when the activity targets the agent itself, else 0.
    /// </summary>
    public class IsSelfActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // The null check keeps a null target from scoring 1 when the agent's entity is null as
            // well.
            return target != null && target == context.AIAgent.Entity ? 1f : 0f;
        }
    }
}
