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
    /// Rates a cell by how close it lies to the agent's current guard point: 1 on the point, falling to 0 at the edge of the agent's sprint range. Cells reached only by walking or sprinting lose the matching malus.
    /// </summary>
    public class CloseToGuardPointActivityAssessment : AnActivityAssessment
    {
        public float InStrollRangeMalus { get; set; }
        public float InSprintRangeMalus { get; set; }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var guardPointHelper = context.AIAgent.AIAgentContext.GuardPointHelper;
            if (guardPointHelper == null || guardPointHelper.CurrentGuardPoint == null)
            {
                return 0f;
            }
            float range = Math.Max(1f, context.GetEffectiveSprintRange());
            float closeness = 1f - Math.Min(1f, position.CalculateCustomDistance(guardPointHelper.CurrentGuardPoint.Position) / range);
            float rangeMalus = 1f - MathExtensions.Clamp(context.IsWithinWalkRange(position) ? InStrollRangeMalus : InSprintRangeMalus, 0f, 1f);
            return closeness * rangeMalus;
        }
    }
}
