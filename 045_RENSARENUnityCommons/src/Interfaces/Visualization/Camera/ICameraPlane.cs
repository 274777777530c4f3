/*
 * Computes positions on a camera plane from a start point and a 2D delta, and the next border
 * point in a given direction.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraPlane
    {
        IntersectionResult GetPosition(Vector3 from, Vector2D delta);

        Vector3 GetNeighborBorderPoint(Vector3 borderPosition, Vector2D direction);
    }
}
