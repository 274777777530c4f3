/*
 * Camera controller whose every movement, zoom, rotation, shake and input override is empty, so
 * the camera stays where it is; getters return zero vectors, 0 or null. The only live behaviour is
 * OnMouseMove, which forwards the cursor position to the pointer observer that the inherited
 * InitInputMapping stores. Because SetPosition, SetRotation and SetZoom do nothing, the inherited
 * FindFittingFrustum probes always test the unmoved camera. Callbacks passed to MoveToTarget,
 * RotateTo, ZoomTo, MoveToTargetAndFollow and FollowTarget are never invoked, so callers must not
 * wait on them.
 */
using System;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public class FixedUnityCameraController : AUnityCameraController
    {
        public override void ShakeCamera(CameraShakeParameters parameters)
        {
            
        }

        protected override void InputRotate(IInputEventArgs data)
        {
            
        }

        protected override void InputZoom(IInputEventArgs data)
        {
            
        }

        protected override void MoveCameraVertical(IInputEventArgs data)
        {
            
        }

        protected override void MoveCameraHorizontal(IInputEventArgs data)
        {
            
        }

        protected override void OnMouseMove(object sender, MouseActionEventArgs eventArgs)
        {
            // Uses the position carried by the event rather than reading it from the input
            // wrapper; it throws if InitInputMapping has not stored an observer yet.
            mPointerObserver.Update(eventArgs.Position);
        }
        protected override void InvokeRotationDrag(IMouseButtonController mousebuttoncontroller, DragEventArgs eventargs)
        {
            
        }

        protected override void InputMove()
        {
            
        }

        /// <summary>
        /// Empty, so the call at the end of InitInputMapping has no effect and the dragger keeps
        /// the setup it was constructed with.
        /// </summary>
        protected override void RebindCameraDragger()
        {
            
        }

        public override void Zoom(float delta)
        {
            
        }

        public override void MoveDelta(Vector3 delta, Space relativeTo = Space.Self)
        {
            
        }

        public override void Move(Vector3 delta, Space relativeTo = Space.Self)
        {
            
        }

        public override bool DragInDirection(Vector2 direction)
        {
            return false;
        }

        public override void SetPosition(Vector3 position)
        {
            
        }

        public override void SetZoom(float zoom)
        {
            
        }

        public override float GetZoom()
        {
            // A constant 0 means FindFittingFrustum's restore call SetZoom(-zoom) passes 0, which
            // is ignored here anyway.
            return 0f;
        }

        public override void Rotate(Vector3 rotation)
        {
            
        }

        public override void SetRotation(Vector3 rotation)
        {
            
        }

        public override Vector3 ConvertToVector3(Vector2 position)
        {
            return Vector3.zero;
        }

        public override void MoveToTargetY(float targetHeight, float transitionTime)
        {
            
        }

        public override void MoveToTarget(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN)
        {
            
        }

        public override void MoveToTarget(Vector2 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN)
        {
            
        }

        public override void MoveToTarget(Vector3 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN)
        {
            
        }

        public override void MoveToTargetAndFollow(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback)
        {
            
        }

        public override void RotateTo(Vector3 targetRotation, float rotationTime, Action callback)
        {
            
        }

        public override void ZoomTo(float value, float zoomTime, Action callback, bool ignoreBounds = false)
        {
            
        }

        public override void PushSnapshot()
        {
            
        }

        public override UnityCameraSnapshot PopSnapshot()
        {
            // Callers must handle a null snapshot, because none is ever stored.
            return null;
        }

        public override Vector3 GetRotation()
        {
            return Vector3.zero;
        }

        public override Vector3 GetPosition()
        {
            return Vector3.zero;
        }

        public override IUnityEntityController GetFollowTarget()
        {
            // Never follows anything, so the follow target is always null.
            return null;
        }

        public override void Update(float deltaTime)
        {
            
        }

        public override void ContinuousMoveInDirection(Vector3 direction)
        {
            
        }

        public override void FollowTarget(IUnityEntityController target, Action callback)
        {
            
        }

        public override void Stop()
        {
            
        }

        public override Vector3 GetOriginalRotation()
        {
            return Vector3.zero;
        }
    }
}
