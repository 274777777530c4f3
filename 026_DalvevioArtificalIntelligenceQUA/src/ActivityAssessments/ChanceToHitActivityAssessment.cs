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
    /// Rates an attack by the chance to hit the target from the position, with the agent's own range and accuracy as the team remembers them.
    /// </summary>
    public class ChanceToHitActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            if (target == null)
            {
                return 0f;
            }
            var self = context.AllAllySnapshots.FirstOrDefault(a => a.Entity == context.AIAgent.Entity);
            if (self == null)
            {
                return 0f;
            }
            return context.ChanceToHit(position, context.AIAgent.Entity, self.Range, self.Accuracy, 0f, target);
        }
    }
}
