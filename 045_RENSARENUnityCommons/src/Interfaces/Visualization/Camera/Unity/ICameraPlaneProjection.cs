/*
 * Projects a 2D screen point onto a plane as a 2D point.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface ICameraPlaneProjection
    {
        Vector2D ProjectToPlane(Vector2D screenPoint);
    }
}
