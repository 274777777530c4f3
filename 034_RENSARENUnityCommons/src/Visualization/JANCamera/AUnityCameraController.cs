/*
 * Base Unity camera controller that leaves movement, zoom, rotation and input handling to
 * subclasses. It wires middle-button and mouse-move events and a camera dragger into the input
 * controller, and Dispose removes them. FindFittingFrustum frames a source and a target point: it
 * probes candidate poses through the abstract SetPosition, SetRotation and SetZoom, tests the
 * points against a frustum built from the live camera and an optional visibility raycast, restores
 * the pose, and then starts animated moves through MoveToTarget, RotateTo and ZoomTo.
 * UpdatePointerObserver needs InitInputMapping to have stored the pointer observer first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.ScriptableObjects;
using RENSAREN.UnityCommons.Visualization.GameCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public abstract class AUnityCameraController : IUnityCameraController, IGameCamera
    {
        #region RENSAREN Configuration

        /// <summary>
        /// Used to make camera bounds more inclusive
        /// </summary>
        private const float RAYCAST_HIT_MARGIN = 0.75f;
        #endregion

        public abstract void Zoom(float delta);
        public abstract void MoveDelta(Vector3 delta, Space relativeTo = Space.Self);
        public abstract void Move(Vector3 delta, Space relativeTo = Space.Self);
        public abstract bool DragInDirection(Vector2 direction);
        public abstract void SetPosition(Vector3 position);
        public abstract void SetZoom(float zoom);
        public abstract float GetZoom();
        public abstract void Rotate(Vector3 rotation);
        public abstract void SetRotation(Vector3 rotation);
        public abstract Vector3 ConvertToVector3(Vector2 position);
        public abstract void MoveToTargetY(float targetHeight, float transitionTime);
        public abstract void MoveToTarget(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN);
        public abstract void MoveToTarget(Vector2 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN);
        public abstract void MoveToTarget(Vector3 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = Single.NaN);
        public abstract void MoveToTargetAndFollow(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback);
        public abstract void RotateTo(Vector3 targetRotation, float rotationTime, Action callback);
        public abstract void ZoomTo(float value, float zoomTime, Action callback, bool ignoreBounds = false);
        public abstract void PushSnapshot();
        public abstract UnityCameraSnapshot PopSnapshot();
        public abstract Vector3 GetRotation();
        public abstract Vector3 GetPosition();
        public abstract IUnityEntityController GetFollowTarget();
        public abstract void Update(float deltaTime);
        public abstract void ContinuousMoveInDirection(Vector3 direction);
        public abstract void FollowTarget(IUnityEntityController target, Action callback);
        public abstract void Stop();
        public abstract Vector3 GetOriginalRotation();
        public abstract void ShakeCamera(CameraShakeParameters parameters);
        protected abstract void InputRotate(IInputEventArgs data);
        protected abstract void InputZoom(IInputEventArgs data);
        protected abstract void MoveCameraVertical(IInputEventArgs data);
        protected abstract void MoveCameraHorizontal(IInputEventArgs data);
        protected abstract void OnMouseMove(object sender, MouseActionEventArgs eventArgs);
        protected abstract void InvokeRotationDrag(IMouseButtonController mousebuttoncontroller, DragEventArgs eventargs);
        protected abstract void InputMove();
        protected abstract void RebindCameraDragger();

        public UnityEngine.Camera Camera { get; set; }
        public UnityEngine.Camera UiCamera { get; set; }
        public Transform CameraTarget { get; set; }
        public Transform MovementTransform { get; set; }
        public Transform YOffsetTransform { get; set; }
        public Transform PitchTransform { get; set; }
        public Transform YawTransform { get; set; }
        public Transform DistanceTransform { get; set; }
        public Vector2 XExtends { get; set; }
        public Vector2 ZExtends { get; set; }
        public IPostProcessingAccess PostProcessing { get; set; }
        public IGlobalFogAccess GlobalFog { get; set; }

        /// <summary>
        /// Wraps mBorderScrollingEnabled, which InitInputMapping switches on; subclasses can also
        /// read the field directly.
        /// </summary>
        public bool IsBorderScrollingEnabled
        {
            get
            {
                return this.mBorderScrollingEnabled;
            }
            set
            {
                this.mBorderScrollingEnabled = value;
            }
        }

        public IGameCameraComponent CameraComponent { get; set; }
        public Transform ShakeTransform { get; set; }
        public IFieldOfViewRenderer FieldOfViewRenderer { get; set; }
        public float OriginalRotation { get; set; }
        public bool IsFollowingCursor { get; set; }
        public IInputController InputController { get; set; }
        public ICameraConfigurationScriptableObject CameraConfiguration { get; set; }
        public MeshOutlineEdges CameraMeshOutline { get; set; }
        public bool CinematicScopeEnabled { get; set; }
        public bool IsBusy { get; set; }

        /// <summary>
        /// Set by InitInputMapping and null before that, so anything that updates the observer
        /// needs the mapping done first.
        /// </summary>
        protected IPointerObserver mPointerObserver;
        /// <summary>
        /// Each disposable collected here is disposed when the controller is disposed.
        /// </summary>
        protected List<IDisposable> mInputActionList = new List<IDisposable>();
        protected Vector2 mMovementDirectionVector;
        protected bool mBorderScrollingEnabled;


        /// <summary>
        /// InputController and CameraComponent must be assigned beforehand, since both are
        /// dereferenced here. Subscribes the middle-button down, up and drag handlers and the
        /// mouse-move handler, installs a new CameraDragger wrapping a MouseDragger over
        /// CameraComponent, lets the subclass rebind it, and enables border scrolling. Dispose
        /// removes exactly these four subscriptions.
        /// </summary>
        public virtual void InitInputMapping(IPointerObserver pointerObserver, IInputManager inputManager)
        {
            this.mPointerObserver = pointerObserver;

            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonDown += RotationDragStarts;
            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonUp +=RotationDragEnds;
            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonDrag +=InvokeRotationDrag;
            InputController.Mouse.MouseInputBehavior.OnMouseMove += OnMouseMove;

            CameraDragger cameraDragger = new CameraDragger(new MouseDragger(CameraComponent), this);
            InputController.CameraDragger = cameraDragger;

            RebindCameraDragger();
            this.mBorderScrollingEnabled = true;
        }

        /// <summary>
        /// True from a middle-button press until its release, so subclasses can tell whether a
        /// rotation drag is in progress.
        /// </summary>
        protected bool mMouseRotationStarted = false;
        private void RotationDragEnds(IMouseButtonController logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            this.mMouseRotationStarted = false;
        }

        private void RotationDragStarts(IMouseButtonController logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            this.mMouseRotationStarted = true;
        }

        /// <summary>
        /// Detaching only takes effect if InputController is still the instance the handlers were
        /// attached to in InitInputMapping.
        /// </summary>
        public virtual void Dispose()
        {
            InputController.CameraDragger?.Dispose();
            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonDown -= RotationDragStarts;
            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonUp -= RotationDragEnds;
            InputController.Mouse.MouseInputBehavior.OnMouseMove -= OnMouseMove;
            InputController.Mouse.MouseInputBehavior.MiddleButton.OnButtonDrag -= InvokeRotationDrag;

            foreach (IDisposable disposable in this.mInputActionList)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Throws a NullReferenceException if InitInputMapping has not yet stored an observer.
        /// </summary>
        protected void UpdatePointerObserver()
        {
            this.mPointerObserver.Update(InputController.InputUnityFunctionWrapper.MousePosition);
        }

        /// <summary>
        /// Tries the cheapest framing first: keep the current view, then move to the midpoint of
        /// the two points, then turn (and optionally zoom) to look across the line between them,
        /// and finally fall back to a plain move onto one point. Each probe moves the camera
        /// instantly and rebuilds the frustum planes, and the old pose is restored before any
        /// animated move starts. callback runs at once when no motion is needed; otherwise it is
        /// passed on to the animated move.
        /// </summary>
        public void FindFittingFrustum(
            Vector3 sourcePosition, Vector3 targetPosition, CameraMovementType movementType,
            float transitionTime, bool interruptable, Action callback)
        {
            // The first delegate of rotationAction sets this, so a ZoomTo appended later gets an
            // empty callback and callback fires only once.
            bool callbackAlreadyHandled = false;

            // Captured before any probe moves the camera; the rotation step uses it to work out
            // which side the camera comes from.
            Vector3 originalPosition = this.Camera.transform.position;
            Plane[] frustumPlanes = GetFrustumPlanes();

            // When both points already lie inside every plane and pass the optional raycast, no
            // camera motion is needed.
            Boolean isSourceAndTargetInFrustum = IsPointInFrustum(sourcePosition, frustumPlanes) && IsPointInFrustum(targetPosition, frustumPlanes);

            if (isSourceAndTargetInFrustum)
            {
                if (!CameraConfiguration.CheckTargetPositionForVisibility || IsTargetVisibleFromNewCameraPosition(targetPosition))
                {
                    callback?.Invoke();
                    return;
                }
            }

            // With both adjustments turned off there is nothing further to try, so the caller is
            // released at once.
            if (!CameraConfiguration.UseRotationAdjustment && !CameraConfiguration.UseZoomAdjustment)
            {
                callback?.Invoke();
                return;
            }

            Vector3 direction = targetPosition - sourcePosition;
            float dist = direction.magnitude;
            direction.Normalize();

            // Horizontal perpendicular of direction: (x, y, z) becomes (-z, 0, x), so direction
            // (1, 0, 0) gives right (0, 0, 1). If source and target coincide, direction normalizes
            // to zero and so does right.
            Vector3 right = new Vector3(-direction.z, 0, direction.x);

            // Midpoint of the segment; source (0,0,0) and target (10,0,0) give (5,0,0).
            Vector3 pointCenterPosition = sourcePosition + direction * dist * 0.5f;

            Vector3 oldPosition = this.GetPosition();
            // Probe: jump to the midpoint, rebuild the planes from the moved camera and test
            // again.
            this.SetPosition(pointCenterPosition);

            frustumPlanes = GetFrustumPlanes();
            isSourceAndTargetInFrustum = IsPointInFrustum(sourcePosition, frustumPlanes) && IsPointInFrustum(targetPosition, frustumPlanes);

            if (isSourceAndTargetInFrustum)
            {
                if (!CameraConfiguration.CheckTargetPositionForVisibility || IsTargetVisibleFromNewCameraPosition(targetPosition))
                {
                    // The probed pose is undone first so the animated move starts from where the
                    // camera really was.
                    this.SetPosition(oldPosition);
                    MoveToTarget(pointCenterPosition, transitionTime, interruptable, callback);
                    return;
                }
            }

            this.SetPosition(oldPosition);

            if (CameraConfiguration.UseRotationAdjustment)
            {
                Action rotationAction = null;

                this.SetPosition(pointCenterPosition);

                // Yaw angles in degrees about the up axis that face along right and along -right;
                // for right (0,0,1) these are 0 and 180.
                float rightSign = Vector3.SignedAngle(Vector3.forward, right, Vector3.up);
                float leftSign = Vector3.SignedAngle(Vector3.forward, -right, Vector3.up);

                // Horizontal direction from the midpoint back to the original camera; y is zeroed
                // after normalizing, which Vector3.Angle ignores because it only compares
                // directions.
                Vector3 cameraDirection = (originalPosition - pointCenterPosition).normalized;
                cameraDirection.y = 0;
                float cameraRightAngle = Vector3.Angle(cameraDirection, -right);
                float cameraLeftAngle = Vector3.Angle(cameraDirection, right);

                // When the camera sits nearer the -right side, the first yaw looks toward right,
                // across the point line from the camera's current side; the second candidate looks
                // from the opposite side.
                float cameraAlignedToPositionSign = cameraRightAngle <= cameraLeftAngle ? rightSign : leftSign;
                float cameraAlignedToTargetSign = cameraRightAngle <= cameraLeftAngle ? leftSign : rightSign;

                // Keeps the current pitch and roll and replaces only the yaw.
                Vector3 targetCameraRotation = new Vector3(this.Camera.transform.eulerAngles.x, cameraAlignedToPositionSign, this.Camera.transform.eulerAngles.z);
                Vector3 oldRotation = this.GetRotation();

                this.SetRotation(targetCameraRotation);
                frustumPlanes = GetFrustumPlanes();

                float zoom = this.GetZoom();

                if (CameraConfiguration.UseZoomAdjustment)
                {
                    if (!IsPointInFrustum(sourcePosition, frustumPlanes) || !IsPointInFrustum(targetPosition, frustumPlanes))
                    {
                        // Distance at which the full segment fits the view: half the segment over
                        // tan of half the main camera's field of view. For dist 20 and 60 degrees
                        // this is 10 / tan 30° ≈ 17.3.
                        float halfCamFov = UnityEngine.Camera.main.fieldOfView / 2f;
                        float cameraDist = dist * 0.5f / Mathf.Tan(halfCamFov * Mathf.Deg2Rad);

                        // Zoom is probed only when that distance lies inside ZoomExtends, bounds
                        // included.
                        if (cameraDist >= CameraConfiguration.ZoomExtends.x && cameraDist <= CameraConfiguration.ZoomExtends.y)
                        {
                            SetZoom(cameraDist);
                        }
                    }
                }

                // If the target is visible, or the check is off, the first yaw stands. Otherwise
                // the opposite yaw is tried and kept only if its raycast succeeds, so the first
                // yaw remains when neither sees the target.
                if (!CameraConfiguration.CheckTargetPositionForVisibility || IsTargetVisibleFromNewCameraPosition(targetPosition))
                {
                    this.SetPosition(oldPosition);
                    this.SetRotation(oldRotation);
                    this.SetZoom(-zoom);
                }
                else
                {
                    Vector3 otherTargetCameraRotation = new Vector3(this.Camera.transform.eulerAngles.x, cameraAlignedToTargetSign, this.Camera.transform.eulerAngles.z);

                    this.SetRotation(otherTargetCameraRotation);

                    if (IsTargetVisibleFromNewCameraPosition(targetPosition))
                    {
                        targetCameraRotation = otherTargetCameraRotation;
                    }

                    this.SetZoom(-zoom);
                    frustumPlanes = GetFrustumPlanes();

                    this.SetPosition(oldPosition);
                    this.SetRotation(oldRotation);
                }

                // Deferred so that every probe finishes and the pose is restored before anything
                // animates; MoveToTarget carries callback, while RotateTo runs over the same
                // transitionTime with an empty callback.
                rotationAction += () => {
                    MoveToTarget(pointCenterPosition, transitionTime, interruptable, callback);
                    RotateTo(targetCameraRotation, transitionTime, () => { });
                    callbackAlreadyHandled = true;
                };

                // Uses the planes last rebuilt during the probes.
                bool arePointsInFrustum = IsPointInFrustum(sourcePosition, frustumPlanes) &&
                                          IsPointInFrustum(targetPosition, frustumPlanes);

                if (CameraConfiguration.UseZoomAdjustment && !arePointsInFrustum)
                {
                    float halfCamFov = UnityEngine.Camera.main.fieldOfView / 2f;
                    float cameraDist = dist * 0.5f / Mathf.Tan(halfCamFov * Mathf.Deg2Rad);

                    if (cameraDist >= CameraConfiguration.ZoomExtends.x && cameraDist <= CameraConfiguration.ZoomExtends.y)
                    {
                        // Runs after the first delegate has set callbackAlreadyHandled, so the
                        // zoom receives an empty callback; ignoreBounds is true because cameraDist
                        // was already checked against ZoomExtends.
                        rotationAction += () => {
                            ZoomTo(cameraDist, transitionTime,
                                callbackAlreadyHandled ? () => { } : callback, true);
                        };
                    }
                    else
                    {
                        // The required zoom lies outside ZoomExtends, so the camera falls back to
                        // moving onto one of the points.
                        FallBackMovement(movementType, sourcePosition, targetPosition, interruptable, callback);
                        return;
                    }
                }

                if (!arePointsInFrustum && !CameraConfiguration.UseZoomAdjustment)
                {
                    FallBackMovement(movementType, sourcePosition, targetPosition, interruptable, callback);
                    return;
                }
                else
                {
                    rotationAction?.Invoke();
                }
            }
        }

        /// <summary>
        /// Uses the configured PositionTransitionTime rather than the caller's time; any movement
        /// type other than the two below does nothing and leaves callback uninvoked.
        /// </summary>
        private void FallBackMovement(CameraMovementType movementType, Vector3 source, Vector3 target, bool isInterruptable, Action callback)
        {
             switch (movementType)
            {
                case CameraMovementType.FitOrTarget:
                    MoveToTarget(target, CameraConfiguration.PositionTransitionTime, isInterruptable, callback);
                    break;
                case CameraMovementType.FitOrSource:
                    MoveToTarget(source, CameraConfiguration.PositionTransitionTime, isInterruptable, callback);
                    break;
            }
        }

        /// <summary>
        /// Casts a ray of up to 50 units from the camera toward the target on the configured layer
        /// mask. The target counts as visible only when the nearest hit lies within
        /// RAYCAST_HIT_MARGIN of it: a hit 0.5 units away passes, one 1.0 away fails. No hit at all
        /// returns false.
        /// </summary>
        private bool IsTargetVisibleFromNewCameraPosition(Vector3 targetPosition)
        {
            RaycastHit[] raycastResults = new RaycastHit[10];

            int raycastHitCount = Physics.RaycastNonAlloc(
                new Ray(this.Camera.transform.position, (targetPosition - this.Camera.transform.position).normalized),
                raycastResults, 50f, (int)CameraConfiguration.RaycastLayerMask);

            if (raycastHitCount > 0)
            {
                // Unused slots of the 10-entry buffer keep a null collider, and the hits are not
                // sorted, so empty slots are filtered out and the nearest hit is picked by
                // distance.
                RaycastHit raycastFirstHit = raycastResults.Where(t => (t.collider != null)).OrderBy(t => t.distance).FirstOrDefault();
                if ((targetPosition - raycastFirstHit.point).magnitude <= RAYCAST_HIT_MARGIN)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds planes from a perspective projection whose vertical field of view is the camera's
        /// scaled by OriginalFrustumSize, so the framing tests can use a narrower or wider cone
        /// than the camera renders. The matrix is given column by column: at 60 degrees and scale 1
        /// the vertical cotangent is 1/tan 30° ≈ 1.732, and the horizontal one at aspect 16:9 is ≈
        /// 0.974. Multiplying by worldToCameraMatrix yields the planes in world space.
        /// </summary>
        private Plane[] GetFrustumPlanes()
        {
            float cameraFieldOfViewVertical = this.Camera.fieldOfView * CameraConfiguration.OriginalFrustumSize;
            float cameraFieldOfViewVerticalCot = 1 / Mathf.Tan(cameraFieldOfViewVertical / 2 * Mathf.Deg2Rad);
            float cameraFieldOfViewHorizontalCot = cameraFieldOfViewVerticalCot / this.Camera.aspect;
            float cameraFarPlane = this.Camera.farClipPlane;
            float cameraNearPlane = this.Camera.nearClipPlane;

            Matrix4x4 projectionMatrix = new Matrix4x4(
                new Vector4(cameraFieldOfViewHorizontalCot, 0, 0, 0),
                new Vector4(0, cameraFieldOfViewVerticalCot, 0, 0),
                new Vector4(0, 0, (cameraFarPlane + cameraNearPlane) / (cameraNearPlane - cameraFarPlane), -1),
                new Vector4(0, 0, 2 * cameraFarPlane * cameraNearPlane / (cameraNearPlane - cameraFarPlane), 0)
            );

            return GeometryUtility.CalculateFrustumPlanes(projectionMatrix * this.Camera.worldToCameraMatrix);
        }

        /// <summary>
        /// A point counts as inside only when no plane reports a negative distance, so points lying
        /// exactly on a plane count as inside.
        /// </summary>
        private bool IsPointInFrustum(Vector3 point, Plane[] frustumPlanes)
        {
            foreach (var plane in frustumPlanes)
            {
                if (plane.GetDistanceToPoint(point) < 0) return false;
            }

            return true;
        }

        /// <summary>
        /// Returns Vector3.zero for a missing controller or GameObject, which callers cannot tell
        /// apart from an entity at the origin; otherwise returns a copy of WorldPosition.
        /// </summary>
        public static Vector3 GetEntityPosition(IUnityEntityController entityController)
        {
            if (entityController == null) return Vector3.zero;
            if (entityController.GameObject == null) return Vector3.zero;

            Vector3 position = entityController.WorldPosition;

            return new Vector3(position.x, position.y, position.z);
        }
    }
}
