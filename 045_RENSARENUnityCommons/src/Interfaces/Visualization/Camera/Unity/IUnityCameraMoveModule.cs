/*
 * A camera movement part with a current 3D position and a projected 2D plane position, moving by
 * or to targets either immediately or smoothed.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraMoveModule
    {
        Vector3 CurrentPosition { get; }
        Vector2D ProjectedPlanePosition { get; }

        void Update(float delta);

        void MoveBySmoothed(Vector2D amount);

        void MoveBy(Vector2D movementVector);

        void MoveToSmoothed(Vector2D targetPosition);
    }
}
