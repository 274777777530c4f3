/*
 * Raycast helpers. They find the first hit along a ray, or from a point in a direction, on a
 * layer, and the topmost walkable collider hit. They also snap a position onto the grid plane and
 * give a nullable hit point on the ground plane.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public interface IPhysics
    {
        /// <summary>
        /// This overload returns the concrete RaycastResult, while the Ray overload returns
        /// IRaycastResult.
        /// </summary>
        RaycastResult GetFirstRaycastHit(Vector3 startPosition, Vector3 direction, UnityCommons.Visualization.Utilities.Layer layer);

        IRaycastResult GetFirstRaycastHit(Ray ray, UnityCommons.Visualization.Utilities.Layer layer);

        Vector3 PlaceOnGridPlane(Vector3 targetPosition);

        Vector3? GetHitpointOnGroundPlane(Ray ray);

        IRaycastResult GetTopmostWalkableColliderHit(Vector3 startPosition, Vector3 direction, UnityCommons.Visualization.Utilities.Layer layer);

        IRaycastResult GetTopmostWalkableColliderHit(Ray ray, UnityCommons.Visualization.Utilities.Layer layer);

        IRaycastResult GetTopmostWalkableColliderHit(Vector3 targetPosition);
    }
}
