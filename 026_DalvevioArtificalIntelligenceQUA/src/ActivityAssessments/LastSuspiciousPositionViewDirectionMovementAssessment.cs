/*
 * Gives the base view-direction assessment the direction from the agent's grid position towards a
 * suspicious position read from its perception memory component. Both overrides call
 * GetLastSuspiciousPosition, so the check and the direction always work on the same position.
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
    /// Prefers moves that head towards the last suspicious position the agent remembers: the far enemy that disappeared, else the last noise it heard.
    /// </summary>
    public class LastSuspiciousPositionViewDirectionMovementAssessment : AViewDirectionAssessment
    {
        /// <summary>
        /// Returns InvalidVector when the agent has no perception memory component; a stored far
        /// disappeared enemy position wins, and otherwise the last heard noise position is
        /// returned, which may itself be InvalidVector.
        /// </summary>
        static IntVector2D GetLastSuspiciousPosition(IActivityAssessmentContext context)
        {
            Components.AIAgentPerceptionMemoryDataComponent memory;
            if (!context.AIAgent.Entity.TryGetComponent(out memory))
            {
                return IntVector2D.InvalidVector;
            }
            return memory.LastFarDisappearedEnemyPosition != IntVector2D.InvalidVector
                ? memory.LastFarDisappearedEnemyPosition
                : memory.LastHeardNoisePosition;
        }

        protected override bool VerifyTarget(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            var lastSuspiciousPosition = GetLastSuspiciousPosition(context);
            // Rejecting the agent's own cell keeps the direction method from normalizing a zero
            // vector.
            return lastSuspiciousPosition != IntVector2D.InvalidVector && lastSuspiciousPosition != context.AIAgent.GridPosition;
        }

        protected override Vector2D GetNormalizedTargetViewDirection(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // Example: agent at (2, 2) and suspicious position (5, 6) give the difference (3, 4),
            // normalized to (0.6, 0.8).
            return Vector2D.Normalized(GetLastSuspiciousPosition(context).ToVector2D() - context.AIAgent.GridPosition.ToVector2D());
        }
    }
}
