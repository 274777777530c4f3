/*
 * Finds the nearest plane position from a start point and a movement vector, limited by a maximum
 * deviation range.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface ICameraPlaneEvaluator
    {
        Vector3 GetNearestPositionOnPlane(Vector3 startPosition, Vector2D movementVector, float maxDeviationRange);
    }
}
