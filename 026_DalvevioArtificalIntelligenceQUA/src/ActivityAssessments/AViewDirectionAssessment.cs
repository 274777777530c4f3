using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Scores a movement by how well its direction (from the agent's cell to the position) lines
    /// up with the view direction a subclass asks for: 1 straight along it, 0 across it, -1
    /// against it. Staying in place, or a target the subclass rejects, scores 0.
    /// </summary>
    public abstract class AViewDirectionAssessment : AnActivityAssessment
    {
        protected abstract bool VerifyTarget(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position);

        protected abstract Vector2D GetNormalizedTargetViewDirection(IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position);

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            if (!VerifyTarget(context, agentActivity, target, position))
            {
                return 0;
            }

            Vector2D movement = position.ToVector2D() - context.AIAgent.GridPosition.ToVector2D();
            if (movement == Vector2D.Zero)
            {
                return 0;
            }

            return Vector2D.DotProduct(Vector2D.Normalized(movement), GetNormalizedTargetViewDirection(context, agentActivity, target, position));
        }
    }
}
