/*
 * Wraps a patrol point definition for runtime use and links it into its route.
 * RuntimePatrolRoute's constructor sets RuntimePatrolRoute and NextPatrolPoint only after building
 * all points, so both are unset while a point is being constructed. The normalized view direction
 * is computed once from the definition, and the other values are read from it on each access.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class RuntimePatrolPoint : IRuntimeGuardAndPatrolPoint
    {
        private readonly Vector2D mNormalizedViewDirection;
        private readonly PatrolPointDefinition mPatrolPointDefinition;

        public string ID => mPatrolPointDefinition.ID;

        public IntVector2D Position => (IntVector2D)mPatrolPointDefinition.Position;

        public IntVector2D ViewDirection => (IntVector2D)mPatrolPointDefinition.ViewDirection;

        public Vector2D NormalizedViewDirection => mNormalizedViewDirection;

        /// <summary>
        /// Null at the end of an open route, or when the definition's next point is not in the same
        /// route; a route may also loop back to an earlier point.
        /// </summary>
        public RuntimePatrolPoint NextPatrolPoint { get; set; }

        public RuntimePatrolRoute RuntimePatrolRoute { get; set; }

        public List<TriggerActivityGroupDefinition> Activities => mPatrolPointDefinition.Activities;

        public int ExecutionCount => mPatrolPointDefinition.ExecutionCount;

        /// <summary>
        /// Only patrol points carry an execution count mode; RuntimeGuardPoint has none.
        /// </summary>
        public GuardAndPatrolPointExecutionCountMode ExecutionCountMode => mPatrolPointDefinition.ExecutionCountMode;

        public float MaximumDistance => mPatrolPointDefinition.MaximumDistance;

        public float MaximumViewDirectionDeviation => mPatrolPointDefinition.MaximumViewDirectionDeviation;

        public GuardAndPatrolPointActivityExecutionMode ExecutionMode => mPatrolPointDefinition.ExecutionMode;

        /// <summary>
        /// Exposes the route link through the shared interface, where guard points return null.
        /// </summary>
        public IRuntimeGuardAndPatrolPoint NextGuardAndPatrolPoint => NextPatrolPoint;

        public RuntimePatrolPoint(PatrolPointDefinition patrolPointDefinition)
        {
            mPatrolPointDefinition = patrolPointDefinition;
            mNormalizedViewDirection = GetNormalizedViewDirection();
        }

        private Vector2D GetNormalizedViewDirection()
        {
            return new Vector2D(mPatrolPointDefinition.ViewDirection.X, mPatrolPointDefinition.ViewDirection.Y).Normalize();
        }

        public override string ToString()
        {
            // Needs RuntimePatrolRoute to be set. Next[] shows only the ID of the next point, so a
            // route that loops back to itself is printed safely.
            return $"RuntimePatrolPoint[{ID}] Pos[{Position}] Route[{RuntimePatrolRoute.ID}] Next[{NextPatrolPoint?.ID}]";
        }
    }
}
