/*
 * A disposable controller that rotates, moves and zooms a Unity camera, some calls immediately and
 * some smoothed, with push and pop settings calls and a per-step Update.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraController : IDisposable
    {
        UnityEngine.Camera Camera { get; }

        Vector2D GroundPosition { get; }
        Vector2D ForwardDirection { get; }
        Vector2D RightDirection { get; }

        void RotateBy(float value);
        void RotateToSmoothed(float rotation);
        void SnapTo(float angle);

        void Move(Vector2D direction);
        void MoveSmoothed(Vector2D direction);
        void MoveToSmoothed(Vector2D position);

        void ZoomBySmoothed(float amount);
        void ZoomToSmoothed(float zoomAmount);

        void PushSettings();
        void PopSettings();

        void Update(float deltaTime);
        /// <summary>
        /// Unlike IUnityCameraComponent, this projection returns a non-nullable Vector2D, so it has
        /// no null result to signal a miss.
        /// </summary>
        Vector2D ProjectScreenPointOntoCameraPlane(Vector2D screenPoint, Plane cameraPlane);
        bool IsVisibleByCamera(Bounds bounds);
    }
}
