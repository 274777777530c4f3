/*
 * The full camera rig contract, built on IGameCamera. A chain of transforms handles movement,
 * height offset, pitch, yaw, distance and shake within X and Z extents, with hooks for
 * post-processing, fog, field of view and configuration. The camera moves, rotates and zooms
 * either at once or over a transition time with a completion callback. It can also follow an
 * entity and keeps snapshots. Update is driven with the frame delta, and InitInputMapping connects
 * it to a pointer observer and the input manager.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.ScriptableObjects;
using RENSAREN.UnityCommons.Visualization.GameCamera;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IUnityCameraController : IGameCamera
    {
        Transform CameraTarget { get; set; }
        Transform MovementTransform { get; set; }
        Transform YOffsetTransform { get; set; }
        Transform PitchTransform { get; set; }
        Transform YawTransform { get; set; }
        Transform DistanceTransform { get; set; }
        /// <summary>
        /// XExtends and ZExtends each hold a pair of bounds in a Vector2.
        /// </summary>
        Vector2 XExtends { get; set; }
        Vector2 ZExtends { get; set; }
        IPostProcessingAccess PostProcessing { get; set; }
        IGlobalFogAccess GlobalFog { get; set; }
        bool IsBorderScrollingEnabled { get; set; }

        /// <summary>
        /// CameraComponent and FieldOfViewRenderer are read-only, unlike the other rig references,
        /// which are settable.
        /// </summary>
        IGameCameraComponent CameraComponent { get; }

        Transform ShakeTransform { get; set; }

        IFieldOfViewRenderer FieldOfViewRenderer { get; }
		float OriginalRotation { get; set; }
		bool IsFollowingCursor { get; set; }
		IInputController InputController { get; set; }
		ICameraConfigurationScriptableObject CameraConfiguration { get; set; }
		MeshOutlineEdges CameraMeshOutline { get; set; }

        bool CinematicScopeEnabled { get; set; }

        bool IsBusy { get; set; }

        void Zoom(float delta);

        /// <summary>
        /// MoveDelta and Move both default to Space.Self, Unity's local space, when no second
        /// argument is given.
        /// </summary>
        void MoveDelta(Vector3 delta, Space relativeTo = Space.Self);

        void Move(Vector3 delta, Space relativeTo = Space.Self);

        bool DragInDirection(Vector2 direction);

        void SetPosition(Vector3 position);

        void Rotate(Vector3 rotation);

        void SetRotation(Vector3 rotation);

        Vector3 ConvertToVector3(Vector2 position);

        void MoveToTargetY(float targetHeight, float transitionTime);

        /// <summary>
        /// The MoveToTarget overloads accept an entity, a Vector2 or a Vector3. earlyExitDistance
        /// defaults to NaN, so no number is given unless the caller passes one.
        /// </summary>
        void MoveToTarget(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN);

        void MoveToTarget(Vector2 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN);

        void MoveToTarget(Vector3 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN);

        /// <summary>
        /// Unlike MoveToTarget, this overload has no earlyExitDistance parameter.
        /// </summary>
        void MoveToTargetAndFollow(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback);

        void RotateTo(Vector3 targetRotation, float rotationTime, Action callback);

        /// <summary>
        /// ignoreBounds defaults to false.
        /// </summary>
        void ZoomTo(float value, float zoomTime, Action callback, bool ignoreBounds = false);

        void SetZoom(float zoom);

        float GetZoom();

        void PushSnapshot();

        /// <summary>
        /// PopSnapshot returns a UnityCameraSnapshot, and PushSnapshot takes no argument.
        /// </summary>
        UnityCameraSnapshot PopSnapshot();

        Vector3 GetRotation();

        Vector3 GetPosition();

        IUnityEntityController GetFollowTarget();

        void Update(float deltaTime);

        void ContinuousMoveInDirection(Vector3 direction);

        void FollowTarget(IUnityEntityController target, Action callback);

        void Stop();

        Vector3 GetOriginalRotation();

        /// <summary>
        /// Takes source and target positions with a CameraMovementType, plus the same transition,
        /// interrupt and callback arguments as MoveToTarget.
        /// </summary>
        void FindFittingFrustum(Vector3 sourcePosition, Vector3 targetPosition, CameraMovementType movementType, float transitionTime, bool interruptable, Action callback);

        void InitInputMapping(IPointerObserver pointerObserver, IInputManager inputManager);
        /// <summary>
        /// Dispose is declared directly because the interface does not extend IDisposable.
        /// </summary>
        void Dispose();
    }
}
