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
    /// A random score from 0 to 1 for every reachable cell, lowered by the stroll or sprint malus of the range the cell lies in.
    /// </summary>
    public class RandomSelectionMovementActivityAssessment : AnActivityAssessment
    {
        public float InStrollRangeMalus { get; set; }
        public float InSprintRangeMalus { get; set; }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            float rangeMalus = 1f - MathExtensions.Clamp(context.IsWithinWalkRange(position) ? InStrollRangeMalus : InSprintRangeMalus, 0f, 1f);
            return (float)context.RandomNumberGenerator.GetRandomDouble() * rangeMalus;
        }
    }
}
