/*
 * A Unity camera component that exposes the Camera, its focus position and its forward and right
 * focus directions. It updates position, zoom and rotation, tests bounds for visibility, and
 * projects screen points onto a plane.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraComponent : IUnityComponent
    {
        Vector2D FocusForwardDirection { get; }
        Vector2D FocusRightDirection { get; }
        Vector3 FocusPosition { get; }
        UnityEngine.Camera Camera { get; }

        void UpdateCameraSpacePosition(Vector3 position);
        void UpdateZoom(Vector3 relativePosition);
        void UpdateRotation(float angle);

        /// <summary>
        /// Returns a nullable Vector3, so callers must handle a null result.
        /// </summary>
        Vector3? ProjectScreenPointOntoCameraPlane(Vector3 screenPoint, Plane cameraPlane);

        bool IsVisibleByCamera(Bounds bounds);
        void Dispose();
    }
}
