/*
 * Supplies the base view-direction assessment with the view direction of the agent's current guard
 * point. VerifyTarget decides whether such a guard point exists, and
 * GetNormalizedTargetViewDirection reads it without any null checks, so it depends on VerifyTarget
 * having returned true for the same agent.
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
    /// Prefers moves that head the way the agent's current guard point looks.
    /// </summary>
    public class GuardPointViewDirectionMovementAssessment : AViewDirectionAssessment
    {
        protected override bool VerifyTarget(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // Agents without guard point data have no helper to read.
            if (context.AIAgent.Entity.GetComponent<Components.AIAgentContextDataComponent>() == null)
            {
                return false;
            }
            // Both the helper and its current guard point may be null; either one makes the target
            // invalid.
            var guardPointHelper = context.AIAgent.AIAgentContext.GuardPointHelper;
            return guardPointHelper != null && guardPointHelper.CurrentGuardPoint != null;
        }

        protected override Vector2D GetNormalizedTargetViewDirection(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // Dereferences the context component, the helper and the guard point directly, which
            // holds only for agents that passed VerifyTarget.
            return context.AIAgent.AIAgentContext.GuardPointHelper.CurrentGuardPoint.NormalizedViewDirection;
        }
    }
}
