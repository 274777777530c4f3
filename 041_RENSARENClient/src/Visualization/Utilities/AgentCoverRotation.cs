/*
 * Picks a turn sign toward a target cover direction. It returns 1 when the normalized look
 * direction and the target give a positive cross product and a positive dot product, and -1
 * otherwise. The target is not normalized, which leaves both signs unchanged. Exactly parallel or
 * perpendicular directions give -1.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Utilites;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Visualization.Utilities
{
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AgentCoverRotation : IRotateAgentOrientation
    {
        private readonly IVisualEntity mEntity;
        private readonly Vector2D mDirection;

        public AgentCoverRotation(IVisualEntity entity, Vector2D direction)
        {
            mEntity = entity;
            mDirection = direction;
        }

        public float? GetDirection()
        {
            var cur = Vector2D.Normalized(mEntity.LookDirection);
            return Vector2D.CrossProduct(cur, mDirection) > 0 && Vector2D.DotProduct(cur, mDirection) > 0 ? 1f : -1f;
        }
    }
}
