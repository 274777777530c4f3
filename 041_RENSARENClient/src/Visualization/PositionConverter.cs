/*
 * Turns a grid position into a world point on the walkable surface. It casts a ray down from above
 * the cell centre and falls back to a plain conversion when nothing is hit.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    public class PositionConverter : IPositionConverter
    {
        private readonly IPhysics mPhysics;

        public PositionConverter(IPhysics physics)
        {
            mPhysics = physics;
        }

        public Vector3 GetTargetPositionFromPlane(Vector2D targetPosition)
        {
            // The 0.5 offsets aim at the cell centre, so (3, 4) casts from (3.5, 100, 4.5)
            // straight down against the GridCollider layer.
            var raycastResult = mPhysics.GetTopmostWalkableColliderHit(new Vector3(targetPosition.X + 0.5f, 100f, targetPosition.Y + 0.5f), Vector3.down, Layer.GridCollider);
            if (!raycastResult.Successful)
            {
                return targetPosition.ToVector3();
            }
            return raycastResult.Position;
        }
    }
}
