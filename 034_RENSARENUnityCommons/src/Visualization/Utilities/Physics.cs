/*
 * Provides raycast queries against Unity physics behind IPhysics, reached through a lazily created
 * shared Instance. Hits are wrapped in RaycastResult, and a miss returns the shared
 * RaycastResult.None, which callers compare by reference. Topmost-walkable queries cast through
 * all colliders on the given layers and keep the nearest hit whose object or a parent carries a
 * walkable GameLogicParametersHolder. PlaceOnGridPlane uses this from 100 units above a point to
 * snap it onto the grid.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    [IgnoreForCoverage]
    public class Physics : IPhysics
    {
        private static Physics sInstance;

        public static IPhysics Instance
        {
            get
            {
                return sInstance ?? (sInstance = new Physics());
            }
        }

        private Physics()
        {
        }

        /// <summary>
        /// Only colliders in the layer's mask are tested, with no distance limit.
        /// </summary>
        public RaycastResult GetFirstRaycastHit(Vector3 startPosition, Vector3 direction, Layer layer)
        {
            RaycastHit firstHit;

            var hitSomething = UnityEngine.Physics.Raycast(startPosition, direction, out firstHit, float.PositiveInfinity,
                layer.GetMask());

            if (!hitSomething)
            {
                return RaycastResult.None;
            }
            return new RaycastResult(firstHit);
        }

        public IRaycastResult GetFirstRaycastHit(Ray ray, Layer layer)
        {
            RaycastHit firstHit;
            var hitSomething = UnityEngine.Physics.Raycast(ray, out firstHit, float.PositiveInfinity,
                layer.GetMask());

            if (!hitSomething)
            {
                return RaycastResult.None;
            }
            return new RaycastResult(firstHit);
        }


        public IRaycastResult GetTopmostWalkableColliderHit(Vector3 startPosition, Vector3 direction, Layer layer)
        {
            return GetTopmostWalkableColliderHit(new Ray(startPosition, direction), layer);
        }

        public IRaycastResult GetTopmostWalkableColliderHit(Ray ray, Layer layer)
        {
            // RaycastAll returns hits in no guaranteed order, so the nearest one is found by
            // comparing distances.
            var hits = UnityEngine.Physics.RaycastAll(ray, float.PositiveInfinity, layer.GetMask());
            var minDistance = float.MaxValue;
            var bestHit = new RaycastHit();
            var foundWalkableHit = false;
            foreach (var raycastHit in hits)
            {
                var cellLogic = raycastHit.collider.gameObject.GetComponentInParent<Gameplay.Levelrepresentation.GameLogicParametersHolder>();
                var distanceFromRayOrigin = Vector3.Distance(raycastHit.point, ray.origin);
                // A hit counts only if a GameLogicParametersHolder on its object or a parent marks
                // it Walkable. Hits that are not walkable are skipped even when they are nearer.
                if (null != cellLogic && cellLogic.Walkability == Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.CellWalkableType.Walkable &&
                    distanceFromRayOrigin < minDistance)
                {
                    foundWalkableHit = true;
                    minDistance = distanceFromRayOrigin;
                    bestHit = raycastHit;
                }
            }
            if (foundWalkableHit)
            {
                return new RaycastResult(bestHit);
            }
            return RaycastResult.None;
        }


        /// <summary>
        /// Returns the point unchanged when no walkable grid collider is found along the downward
        /// ray.
        /// </summary>
        public Vector3 PlaceOnGridPlane(Vector3 targetPosition)
        {
            var highestPosition = GetTopmostWalkableColliderHit(targetPosition) ;
            if (highestPosition != RaycastResult.None)
            {
                return highestPosition.Position;
            }
            return targetPosition;
        }

        public IRaycastResult GetTopmostWalkableColliderHit(Vector3 targetPosition)
        {
            // Starting 100 units above the point and casting down makes the nearest hit the
            // highest surface. A collider more than 100 units above the point is missed.
            return GetTopmostWalkableColliderHit(targetPosition + new Vector3(0, 100, 0), Vector3.down, Layer.GridCollider);
        }

        public Vector3? GetHitpointOnGroundPlane(Ray ray)
        {
            // This is the plane y = 0, facing up. Raycast fails when the ray is parallel to it or
            // points away from it, and null is then returned.
            var groundPlane = new Plane(new Vector3(0.0f, 1.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f));

            float enter = 0.0f;
            bool raycastCallSuccessful = groundPlane.Raycast(ray, out enter);

            if (raycastCallSuccessful)
            {
                return ray.GetPoint(enter);
            }

            return null;
        }
    }
}
