/*
 * Drives a layered camera rig: a movement transform placed on a camera-plane collider layer, with
 * yaw, pitch, roll, distance and shake transforms beneath it. Update is the per-frame entry; it
 * stores the frame delta, advances the timed position, rotation, zoom and height transitions, then
 * either follows a target entity or applies drag and continuous movement, and finally sums active
 * shakes and steers an emulated world cursor. The input handlers registered in InitInputMapping
 * feed Rotate, Zoom, Move and ContinuousMoveInDirection, which scale by the delta stored by the
 * latest Update. Manual, drag, follow and cursor movement all pass through MoveDelta, which snaps
 * the point onto the camera plane or onto an outline edge. Completion callbacks are held in fields
 * and fired once, with the field cleared before the call so a callback can start a new transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Math = System.Math;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Physics = UnityEngine.Physics;
using Ray = UnityEngine.Ray;
namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public class UnityCameraController : AUnityCameraController
    {
        /// <summary>
        /// Compared against a squared length in MouseDraggingPosition, so drag vectors shorter than
        /// about 0.007 units are dropped.
        /// </summary>
        private const float MOVEMENT_ACTIVATION_TRESHOLD = 0.00005f;
        /// <summary>
        /// MoveToTargetY ignores a request whose height is within this of the current target
        /// height.
        /// </summary>
        private const float FLOAT_EPSILON = 0.001f;
        /// <summary>
        /// Seconds over which follow speed ramps from zero to the target's speed; also the lowest
        /// distance factor in AutoFollowTarget.
        /// </summary>
        private const float SPEED_UP_TIME = 0.1f;

        /// <summary>
        /// Applied through MoveDelta in local space on every Update while no target is followed,
        /// without any deltaTime scaling, so it is a per-update step.
        /// </summary>
        private Vector3 mContinuousMove = Vector3.zero;

        /// <summary>
        /// Offsets of all entries are summed each frame; finished entries are removed in
        /// UpdateShakes.
        /// </summary>
        private List<Shake> mCurrentShakes = new List<Shake>();

        private float mCurrentPositionTransitionTime;
        private float mCurrentRotationTime;
        private float mCurrentYPositionTransitionTime;
        private float mCurrentZoomTime;
        /// <summary>
        /// Set at the start of each Update; Rotate, Zoom and Move multiply by it, so input handled
        /// between updates uses the previous frame's value, and before the first Update those calls
        /// have no effect.
        /// </summary>
        private float mDeltaTime;

        private IUnityEntityController mFollowTarget;

        /// <summary>
        /// Fetched from the followed entity's GameObject in FollowTarget; AutoFollowTarget reads
        /// its movement speed every frame.
        /// </summary>
        private RENSAREN.UnityCommons.CharacterControls.CharacterController mFollowTargetCharacterController;
        /// <summary>
        /// While set, any non-zero MoveDelta ends the running MoveToTarget transition and fires its
        /// callback before moving.
        /// </summary>
        private bool mIsInterruptable;
        /// <summary>
        /// Combined completion delegate for move and follow requests; fired and cleared only by
        /// Callback.
        /// </summary>
        private Action mMoveCallback;
        /// <summary>
        /// Latched once the target is StartFollowDistance away, and cleared only when the camera
        /// gets within 0.01 of it.
        /// </summary>
        private bool mMoveCamera;
        private bool mMoveToTargetPosition;
        private bool mMoveToTargetYPosition;

        private bool mRotateToTargetRotation;
        private Action mRotationCallback;

        /// <summary>
        /// Last-in, first-out store for PushSnapshot and PopSnapshot.
        /// </summary>
        private Stack<UnityCameraSnapshot> mSnapshots = new Stack<UnityCameraSnapshot>();
        private Vector3 mSourcePosition;
        private Vector3 mSourceRotation;
        private float mSourceYPosition;
        private float mSourceZoomValue;
        /// <summary>
        /// Seconds since follow movement began, capped at SPEED_UP_TIME.
        /// </summary>
        private float mSpeedUpEval;
        /// <summary>
        /// Written by DragInDirection and consumed, then zeroed, by MouseDraggingPosition on each
        /// Update, so only the latest direction per frame counts.
        /// </summary>
        private Vector3 mTargetDirection;
        /// <summary>
        /// Besides being the move's end point, MoveToTarget compares new requests against its x and
        /// z; Callback resets it to zero.
        /// </summary>
        private Vector3 mTargetPosition;
        private Vector3 mTargetRotation;
        private float mTargetYPosition;
        private float mTargetZoomValue;
        /// <summary>
        /// Only rises during a follow, so the camera keeps its pace when the target slows;
        /// ResetFollowTargetParameters returns it to zero.
        /// </summary>
        private float mUsedTargetSpeed;

        private Action mZoomCallback;

        private bool mZoomToTarget;
        /// <summary>
        /// Optional; Rotate and SetRotation skip it when it is null.
        /// </summary>
        public Transform RollTransform { get; set; }
        private float mTimeForPositionTransition = 1.0f;
        private float mTimeForRotation = 1.0f;
        private float mTimeForYPositionTransition = 1.0f;
        private float mTimeForZoom = 1.0f;
        /// <summary>
        /// Zoom as a 0..1 fraction of ZoomExtends; a negative value means not yet computed, which
        /// Zoom resolves from the current distance on first use.
        /// </summary>
        private float mZoomState = -1.0f;
        private bool mWasFollowingCursor;
        /// <summary>
        /// NaN means no early exit; see HasEarlyExitDistance.
        /// </summary>
        private float mEarlyExitDistance;

        /// <summary>
        /// Set per ZoomTo call and cleared when that zoom completes.
        /// </summary>
        private bool mIgnoreZoomBounds;

        /// <summary>
        /// Follow distance at which the distance factor reaches 1; farther targets are chased
        /// faster than their own speed.
        /// </summary>
        public float MaxSpeedDistance { get; set; } = 4.0f;

        /// <summary>
        /// Horizontal distance that must be reached before the camera starts following.
        /// </summary>
        public float StartFollowDistance { get; set; } = 2.0f;

        public override void SetPosition(Vector3 position)
        {
            // Writes the world position directly, with no camera-plane snapping and no
            // interruption of transitions; AutoMove relies on that.
            MovementTransform.position = new Vector3(position.x, position.y, position.z);
        }

        public override void SetZoom(float value)
        {
        }

        public override float GetZoom()
        {
            // Zoom code writes the distance as a negative local z, so this value is negative and
            // callers such as CreateCameraSnapshot and AutoZoom negate it.
            return DistanceTransform.localPosition.z;
        }

        public override void Rotate(Vector3 rotation)
        {
            // Scaling by the frame delta makes the argument a rate in degrees per second.
            rotation *= mDeltaTime;

            if (CameraConfiguration.UseRotationBounds)
            {
                // The yaw after this step is compared with OriginalRotation using whichever of
                // newRotation, newRotation+360 or newRotation-360 lies nearest it, so crossing
                // 0/360 is not treated as a huge offset. Example: original 10, current yaw 355,
                // step -10 gives 345; the distances are 335, 695 and 25, so the nearest form is
                // -15.
                var newRotation = YawTransform.localEulerAngles.y + rotation.y;
                var upperExtends = OriginalRotation + CameraConfiguration.MaxRotationOffset;
                var lowerExtends = OriginalRotation - CameraConfiguration.MaxRotationOffset;

                var distance = Mathf.Abs(OriginalRotation - newRotation);
                var distancePlus360 = Mathf.Abs(OriginalRotation - (newRotation + 360));
                var distanceMinus360 = Mathf.Abs(OriginalRotation - (newRotation - 360));

                float nearestRotation;
                // The -360 form wins when it is closer than both others; otherwise +360 wins when
                // it is closer than the raw value.
                if ((distance > distancePlus360 ? distancePlus360 : distance) > distanceMinus360)
                {
                    nearestRotation = newRotation - 360;
                }
                else if (distance > distancePlus360)
                {
                    nearestRotation = newRotation + 360;
                }
                else
                {
                    nearestRotation = newRotation;
                }

                // When the nearest form passes a bound, the step is replaced by the one that lands
                // on the bound. Continuing the example with a max offset of 20: lower bound -10,
                // -15 is below it, so rotation.y becomes -10 - 355 = -365, a net turn of -5 that
                // ends at 350, the same angle as -10.
                if (nearestRotation > OriginalRotation)
                {
                    if (nearestRotation > upperExtends)
                    {
                        rotation.y = upperExtends - YawTransform.localEulerAngles.y;
                    }
                }
                else if (nearestRotation < lowerExtends)
                {
                    rotation.y = lowerExtends - YawTransform.localEulerAngles.y;
                }
            }

            // Yaw turns about its own up axis, pitch and roll about their right axes; null
            // transforms are skipped by the null-conditional calls.
            YawTransform?.Rotate(YawTransform.up, rotation.y);
            PitchTransform?.Rotate(PitchTransform.right, rotation.x);
            RollTransform?.Rotate(RollTransform.right, rotation.z);
        }

        public override void SetRotation(Vector3 rotation)
        {
            if (YawTransform != null)
            {
                // Each transform takes one component of the argument (yaw y, pitch x, roll z) and
                // keeps its other Euler angles; null transforms are skipped.
                YawTransform.localEulerAngles = new Vector3(YawTransform.localEulerAngles.x, rotation.y, YawTransform.localEulerAngles.z);
            }

            if (PitchTransform != null)
            {
                PitchTransform.localEulerAngles = new Vector3(rotation.x, PitchTransform.localEulerAngles.y, PitchTransform.localEulerAngles.z);
            }

            if (RollTransform != null)
            {
                RollTransform.localEulerAngles = new Vector3(RollTransform.localEulerAngles.x, RollTransform.localEulerAngles.y, rotation.z);
            }
        }

        public override void MoveToTarget(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN)
        {
            // Resolves the entity's position once; later movement of the entity is not tracked by
            // this move.
            MoveToTarget(GetEntityPosition(entity), transitionTime, interruptable, callback, earlyExitDistance);
        }

        public override void MoveToTarget(Vector2 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN)
        {
            // The 2D point is read as world x and z, keeping the camera's current height until
            // MoveToTarget samples the plane.
            MoveToTarget(ConvertToVector3(targetPosition), transitionTime, interruptable, callback, earlyExitDistance);
        }

        public override Vector3 ConvertToVector3(Vector2 position)
        {
            // Example: (3, 7) with the camera at height 2 gives (3, 2, 7).
            return new Vector3(position.x, GetPosition().y, position.y);
        }

        public override void MoveToTarget(Vector3 targetPosition, float transitionTime, bool interruptable, Action callback, float earlyExitDistance = float.NaN)
        {
            // A request within 0.01 of the current target in x and z only invokes the callback and
            // returns, leaving any running transition alone. Once a move's callback has run, the
            // target is zero, so a request near the origin also takes this path.
            if (Mathf.Abs(mTargetPosition.x - targetPosition.x) < 0.01f && Mathf.Abs(mTargetPosition.z - targetPosition.z) < 0.01f)
            {
                callback();
                return;
            }
            // Fires the previous move or follow callback before this request replaces it, and
            // drops any follow target.
            Callback();
            mFollowTarget = null;
            mTimeForPositionTransition = transitionTime;
            mSourcePosition = GetPosition();
            // Only x and z are copied; y comes from the plane sample below, or otherwise keeps its
            // previous value.
            mTargetPosition.x = targetPosition.x;
            mTargetPosition.z = targetPosition.z;
            mEarlyExitDistance = earlyExitDistance;

            // A 0.1-radius sphere cast from 50 units above the target down the CameraPlane layer
            // gives the target height; a miss only logs a warning.
            var ray = new Ray(mTargetPosition + new Vector3(0, 50f, 0), Vector3.down);
            RaycastHit hit;

            if (Physics.SphereCast(ray.origin, 0.1f, ray.direction, out hit, float.MaxValue, Layer.CameraPlane.GetMask()))
            {
                mTargetPosition.y = hit.point.y;
            }
            else
            {
                Logger.Debug.Warning($"MoveToPosition {mTargetPosition} is not on the CameraPlane");
            }

            mMoveToTargetPosition = true;
            mCurrentPositionTransitionTime = 0;
            mIsInterruptable = interruptable;
            // Cursor following is suspended during the move and restored by the completion
            // delegate.
            mWasFollowingCursor = IsFollowingCursor;
            IsFollowingCursor = false;

            // Restores the cursor-following flag and recentres an emulated world cursor at the
            // middle of its extents.
            mMoveCallback = () =>
            {
                IsFollowingCursor = mWasFollowingCursor;

                if (InputController.InputUnityFunctionWrapper.MouseCursor is EmulatedWorldMouseCursor cursor)
                {
                    cursor.SetPosition(new Vector3(
                        (cursor.ExtendX.x + cursor.ExtendX.y) / 2f,
                        (cursor.ExtendZ.x + cursor.ExtendZ.y) / 2f,
                        0f));
                }
            };

            // Appending places the caller's callback after the restore step, since a combined
            // delegate runs in order of addition.
            mMoveCallback += callback;
        }

        public override void FollowTarget(IUnityEntityController target, Action callback)
        {
            // Flushes any pending move callback first. When reached from MoveToTargetAndFollow,
            // this call runs inside that callback, which Callback cleared beforehand, so it does
            // not recurse.
            Callback();
            mFollowTarget = target;
            mWasFollowingCursor = IsFollowingCursor;
            IsFollowingCursor = false;

            mMoveCallback = () =>
            {
                IsFollowingCursor = mWasFollowingCursor;
            };
            mMoveCallback += callback;

            ResetFollowTargetParameters();
            // Cached for the speed reads in AutoFollowTarget.
            mFollowTargetCharacterController = (RENSAREN.UnityCommons.CharacterControls.CharacterController) mFollowTarget.GameObject.GetComponent(typeof(RENSAREN.UnityCommons.CharacterControls.CharacterController));
            // Fires the delegate just built at once: the cursor-following flag is restored and the
            // caller's callback runs, while mFollowTarget stays set, so following continues.
            Callback();
        }

        public override void MoveToTargetY(float targetHeight, float transitionTime)
        {
            // The duration used by AutoHeightAdjustment comes from the height difference and
            // configuration.
            if (Mathf.Abs(targetHeight - mTargetYPosition) < FLOAT_EPSILON) return;

            mTimeForYPositionTransition = transitionTime;
            mSourceYPosition = MovementTransform.position.y;
            mTargetYPosition = targetHeight;

            mMoveToTargetYPosition = true;
            mCurrentYPositionTransitionTime = 0;
        }

        public override void RotateTo(Vector3 targetRotation, float rotationTime, Action callback)
        {
            // A pending rotation callback fires before it is replaced; the field is cleared first
            // so that callback may itself call RotateTo.
            if (mRotationCallback != null)
            {
                var pendingCallback = mRotationCallback;
                mRotationCallback = null;
                pendingCallback();
            }

            mTimeForRotation = rotationTime;
            // Taken from GetRotation, whose z is always 0.
            mSourceRotation = GetRotation();
            mTargetRotation = targetRotation;

            mRotateToTargetRotation = true;
            mCurrentRotationTime = 0;
            // After the flush the field is normally null, so it holds just this callback unless
            // the flushed one registered another.
            mRotationCallback += callback;
        }

        /// <summary>
        /// The value is a positive distance; the source read from GetZoom is negative and is
        /// negated in AutoZoom. A pending zoom callback fires first, as in RotateTo.
        /// </summary>
        public override void ZoomTo(float value, float zoomTime, Action callback, bool ignoreBounds = false)
        {
            if (mZoomCallback != null)
            {
                var pendingCallback = mZoomCallback;
                mZoomCallback = null;
                pendingCallback();
            }

            mTimeForZoom = zoomTime;
            mSourceZoomValue = GetZoom();
            mTargetZoomValue = value;
            mZoomToTarget = true;
            mCurrentZoomTime = 0;
            mZoomCallback += callback;
            mIgnoreZoomBounds = ignoreBounds;
        }

        public override void PushSnapshot()
        {
            // Stores follow target, position, rotation and a positive zoom distance.
            mSnapshots.Push(CreateCameraSnapshot());
        }

        public override UnityCameraSnapshot PopSnapshot()
        {
            // An empty stack returns null instead of throwing.
            if (mSnapshots.Count > 0)
            {
                return mSnapshots.Pop();
            }

            return null;
        }

        public override void MoveToTargetAndFollow(IUnityEntityController entity, float transitionTime, bool interruptable, Action callback)
        {
            // Following starts only in the move's completion callback, and the caller's callback
            // runs when FollowTarget fires it. If the camera is already at the entity, both happen
            // at once.
            MoveToTarget(entity, transitionTime, interruptable, () => FollowTarget(entity, callback));
        }

        public override Vector3 GetRotation()
        {
            // Roll is reported as 0 whatever RollTransform holds.
            return new Vector3(PitchTransform.localEulerAngles.x, YawTransform.localEulerAngles.y, 0f);
        }

        public override Vector3 GetOriginalRotation()
        {
            // Combines the current pitch with the stored starting yaw.
            return new Vector3(PitchTransform.localEulerAngles.x, OriginalRotation, 0f);
        }

        public override Vector3 GetPosition()
        {
            return new Vector3(MovementTransform.position.x, MovementTransform.position.y, MovementTransform.position.z);
        }

        public override IUnityEntityController GetFollowTarget()
        {
            return mFollowTarget;
        }

        public override void Zoom(float delta)
        {
            // Tiny deltas are ignored, as is all zoom while a mouse rotation is running.
            if (Math.Abs(delta) < .00001f || mMouseRotationStarted)
            {
                return;
            }
            if (mZoomState < 0)
            {
                // First use converts the current distance into a fraction. Example: extends (5,
                // 25) and local z -10 give (10 - 5) / 20 = 0.25.
                mZoomState = (-DistanceTransform.localPosition.z - CameraConfiguration.ZoomExtends.x) /
                             (CameraConfiguration.ZoomExtends.y - CameraConfiguration.ZoomExtends.x);
            }

            // Example: state 0.25, delta 1, ZoomSpeed 2 and a 0.05 s frame give 0.35, so the
            // distance becomes 5 + 0.35 × 20 = 12 and local z -12.
            mZoomState = Mathf.Clamp01(mZoomState + delta * GameCameraUnityComponent.CameraConfiguration.ZoomSpeed * mDeltaTime);
            var zoomValue = Mathf.Lerp(CameraConfiguration.ZoomExtends.x, CameraConfiguration.ZoomExtends.y, mZoomState);

            DistanceTransform.localPosition = new Vector3(DistanceTransform.localPosition.x,
                                                          DistanceTransform.localPosition.y,
                                                          -zoomValue);
            // Depth of field and fog follow the new zoom state.
            AdjustDepthOfField(zoomValue);
            AdjustGlobalFog();

            // Pitch follows zoom: the fraction is recomputed from the distance, shaped by the
            // curve, clamped and interpolated between PitchExtends.
            var zoomStatePitch = (Mathf.Abs(DistanceTransform.localPosition.z) - CameraConfiguration.ZoomExtends.x) /
                                 (CameraConfiguration.ZoomExtends.y - CameraConfiguration.ZoomExtends.x);
            var graphValue = CameraConfiguration.PitchExtendsInterpolationCurve.Evaluate(zoomStatePitch);
            var zoomedValue = Mathf.LerpAngle(CameraConfiguration.PitchExtends.x, CameraConfiguration.PitchExtends.y, Mathf.Clamp01(graphValue));

            PitchTransform.localEulerAngles = new Vector3(zoomedValue, PitchTransform.localEulerAngles.y, PitchTransform.localEulerAngles.z);
            // Writing the pitch into both source and target keeps a running AutoRotation from
            // turning it back.
            mSourceRotation.x = zoomedValue;
            mTargetRotation.x = zoomedValue;
        }

        private void AdjustGlobalFog()
        {
            if (GlobalFog != null)
            {
                // Fog start distance follows the zoom fraction; nothing happens without GlobalFog.
                var fogStartLength = Mathf.Lerp(CameraConfiguration.FogStartDistance.x, CameraConfiguration.FogStartDistance.y, mZoomState);
                GlobalFog.SetFogParameters(fogStartLength);
            }
        }

        private void AdjustDepthOfField(float zoom)
        {
            if (PostProcessing != null)
            {
                // Aperture and focal length follow the zoom fraction and are passed along with the
                // current distance.
                var aperture = Mathf.Lerp(CameraConfiguration.DoFAperture.x,
                                          CameraConfiguration.DoFAperture.y, mZoomState);
                var focalLength = Mathf.Lerp(CameraConfiguration.DoFFocalLength.x,
                                             CameraConfiguration.DoFFocalLength.y, mZoomState);

                PostProcessing.SetDoFParameters(aperture, focalLength, zoom);
            }
        }

        private void SetVignette(bool enabled)
        {
            if (PostProcessing != null)
            {
                PostProcessing.SetVignette(enabled);
            }
        }

        public override void MoveDelta(Vector3 delta, Space relativeTo = Space.Self)
        {
            // A zero delta returns before the interruption check, so it never ends a transition.
            if (delta == Vector3.zero)
            {
                return;
            }
            if (mIsInterruptable)
            {
                AutoMovementFinished();
            }
            MoveDeltaOnEdgeCameraOutlineMesh(delta, relativeTo);
        }

        private void MoveDeltaOnEdgeCameraOutlineMesh(Vector3 delta, Space relativeTo)
        {
            // World deltas are added as given; Self deltas are first turned by the movement
            // transform's orientation.
            var nextPosition = relativeTo == Space.World
                                   ? MovementTransform.position + delta
                                   : MovementTransform.position + MovementTransform.TransformDirection(delta);
            RaycastHit fixdHit;

            // A downward ray from 50 units above the candidate; on a hit the camera takes the hit
            // point, including the plane's height.
            if (Physics.Raycast(new Ray(nextPosition + new Vector3(0, 50f, 0), Vector3.down), out fixdHit, float.MaxValue, RENSAREN.UnityCommons.Visualization.Utilities.Layer.CameraPlane.GetMask()))
            {
                MovementTransform.position = fixdHit.point;
                return;
            }

            // With no plane under the candidate and no outline, the camera stays where it is.
            if (CameraMeshOutline == null)
            {
                return;
            }

            // Otherwise each outline edge is tested against two probe segments through the
            // candidate: one that keeps x and spans z, mirrored about the current z, and one that
            // keeps z and spans x. Example: current (0,0,0), candidate (1,0,2) gives the segments
            // (1,2)-(1,-2) and (1,2)-(-1,2) in x and z. The first intersection with plane under it
            // wins.
            foreach (var edge in CameraMeshOutline.CameraMeshOutlineEdges)
            {
                var meshEdge = edge;
                // A w of 1 makes the matrix apply the outline object's translation as well as
                // rotation and scale.
                var worldSpaceMatrix = CameraMeshOutline.gameObject.transform.localToWorldMatrix;
                var vertexPosition0 = worldSpaceMatrix * new Vector4(meshEdge.EdgeVertexPosition0.x, meshEdge.EdgeVertexPosition0.y, meshEdge.EdgeVertexPosition0.z, 1.0f);
                var vertexPosition1 = worldSpaceMatrix * new Vector4(meshEdge.EdgeVertexPosition1.x, meshEdge.EdgeVertexPosition1.y, meshEdge.EdgeVertexPosition1.z, 1.0f);

                Vector2D intersection = Vector2D.Zero;
                var start = new Vector3(nextPosition.x, nextPosition.y, MovementTransform.position.z);
                start += start - nextPosition;
                if (
                    Vector2DExtensions.LineIntersection(nextPosition.ToVector2D(), start.ToVector2D(),
                                                               vertexPosition0.ToVector2D(),
                                                               vertexPosition1.ToVector2D(),
                                                               ref intersection))
                {
                    // The placement uses the 2D result's X as world x and Y as world z, with
                    // height from a 0.05-radius cast.
                    if (Physics.SphereCast(new Ray(intersection.ToVector3() + new Vector3(0, 50f, 0), Vector3.down), 0.05f, out fixdHit, float.MaxValue, Layer.CameraPlane.GetMask()))
                    {
                        MovementTransform.position = new Vector3(intersection.X, fixdHit.point.y, intersection.Y);
                        return;
                    }
                }

                var start2 = new Vector3(MovementTransform.position.x, nextPosition.y, nextPosition.z);
                start2 += start2 - nextPosition;

                if (
                    Vector2DExtensions.LineIntersection(nextPosition.ToVector2D(), start2.ToVector2D(),
                                                               vertexPosition0.ToVector2D(),
                                                               vertexPosition1.ToVector2D(),
                                                               ref intersection))
                {
                    if (Physics.SphereCast(new Ray(intersection.ToVector3() + new Vector3(0, 50f, 0), Vector3.down), 0.05f, out fixdHit, float.MaxValue, Layer.CameraPlane.GetMask()))
                    {
                        MovementTransform.position = new Vector3(intersection.X, fixdHit.point.y, intersection.Y);
                        return;
                    }
                }
            }
        }

        public override void Move(Vector3 delta, Space relativeTo = Space.Self)
        {
            // Scales a per-second rate by the frame delta before the plane snapping in MoveDelta.
            MoveDelta(delta * mDeltaTime, relativeTo);
        }

        public override void Stop()
        {
            // Fires the pending move callback, drops the follow target and cancels the move;
            // rotation and zoom transitions keep running.
            Callback();
            mFollowTarget = null;
            mTimeForPositionTransition = 0.0f;
            mMoveToTargetPosition = false;
            mCurrentPositionTransitionTime = 0;
        }

        public override void Update(float deltaTime)
        {
            // Order matters: transitions run first, and when a move and a height change are both
            // active the height step overwrites the y that AutoMove set this frame.
            mDeltaTime = deltaTime;
            AutoMove(deltaTime);
            AutoRotation(deltaTime);
            AutoZoom(deltaTime);
            AutoHeightAdjustment(deltaTime);

            if (mFollowTarget != null)
            {
                AutoFollowTarget(deltaTime);
            }
            else
            {
                // The drag vector is applied in world space and the continuous move in local
                // space, both only while nothing is followed.
                var dragVector = MouseDraggingPosition();
                MoveDelta(dragVector, Space.World);

                if (mContinuousMove != Vector3.zero)
                {
                    MoveDelta(mContinuousMove);
                }
            }

            UpdateShakes(deltaTime);
            FollowCursor(deltaTime);
        }

        public override bool DragInDirection(Vector2 direction)
        {
            // Tiny directions are ignored; a 2D (x, y) becomes a world (x, 0, y) drag. It always
            // reports the input as handled.
            if (direction.magnitude > 0.0001)
            {
                var cursorsDelta = new Vector3(direction.x, 0, direction.y);
                SetTargetDirection(cursorsDelta);
            }
            return true;
        }

        public override void ContinuousMoveInDirection(Vector3 direction)
        {
            mContinuousMove = direction;
        }

        public override void ShakeCamera(CameraShakeParameters parameters)
        {
            // Shakes run side by side and their offsets add up.
            mCurrentShakes.Add(new Shake(parameters));
        }

        /// <summary>
        /// Tracks elapsed time for one shake; its length is the longer of the two axis durations,
        /// and it is finished once elapsed time reaches that length.
        /// </summary>
        public class Shake
        {
            private readonly float mDuration;
            public readonly CameraShakeParameters Parameters;

            private float mT;

            public bool IsFinished => mT >= mDuration;

            public Shake(CameraShakeParameters parameters)
            {
                Parameters = parameters;
                mDuration = Mathf.Max(Parameters.ShakeX.Duration(),
                                      Parameters.ShakeY.Duration());
            }

            public Vector3 GetShakeOffset(float deltaTime)
            {
                // Time advances before sampling, so the first sample is at one frame's delta
                // rather than 0.
                mT += deltaTime;
                var valueX = Parameters.ShakeX.Evaluate(mT);
                var valueY = Parameters.ShakeY.Evaluate(mT);
                return new Vector3(valueX, valueY);
            }
        }

        private void ResetFollowTargetParameters()
        {
            // Stops movement until the target is StartFollowDistance away again and restarts the
            // speed ramp.
            mUsedTargetSpeed = 0.0f;
            mMoveCamera = false;
            mSpeedUpEval = 0;
        }

        private UnityCameraSnapshot CreateCameraSnapshot()
        {
            // The zoom is negated into a positive distance, matching the sense of ZoomTo's value.
            return new UnityCameraSnapshot
            {
                FollowTarget = mFollowTarget,
                Position = GetPosition(),
                Rotation = GetRotation(),
                Zoom = -GetZoom()
            };
        }

        public void GotoSnapshot(UnityCameraSnapshot snapshot)
        {
            var followTarget = snapshot.FollowTarget;
        }

        private Vector3 ClampPositionToExtends(Vector3 position)
        {
            // Each axis is checked against the unclamped input; y is untouched. Example: XExtends
            // (-10, 10) and x 12 give x 10.
            var clampedPosition = position;

            if (position.x < XExtends.x)
            {
                clampedPosition = new Vector3(XExtends.x, clampedPosition.y, clampedPosition.z);
            }

            if (position.x > XExtends.y)
            {
                clampedPosition = new Vector3(XExtends.y, clampedPosition.y, clampedPosition.z);
            }

            if (position.z < ZExtends.x)
            {
                clampedPosition = new Vector3(clampedPosition.x, clampedPosition.y, ZExtends.x);
            }

            if (position.z > ZExtends.y)
            {
                clampedPosition = new Vector3(clampedPosition.x, clampedPosition.y, ZExtends.y);
            }

            return clampedPosition;
        }

        private void AutoFollowTarget(float deltaTime)
        {
            var targetPosition = GetEntityPosition(mFollowTarget);

            // Nothing moves while the target has no camera plane beneath it.
            if (IsPositionValid(targetPosition))
            {
                var targetPosition2D = new Vector3(targetPosition.x, 0, targetPosition.z);
                var selfPosition2D = new Vector3(MovementTransform.position.x, 0, MovementTransform.position.z);
                // Flat offset to the target; its length is the horizontal distance, so the step
                // below grows with distance.
                var directionNormalized = targetPosition2D - selfPosition2D;

                var distance = directionNormalized.magnitude;

                if (distance >= StartFollowDistance)
                {
                    mMoveCamera = true;
                }

                if (mMoveCamera)
                {
                    // The ramp reaches full character speed after SPEED_UP_TIME. Example: distance
                    // 8, MaxSpeedDistance 4, character speed 3 and a 0.02 s frame give eval 2 and
                    // a step of 8 × 0.02 × 3 × 2 = 0.96 units. At distance 0.2 eval is held at
                    // 0.1.
                    mSpeedUpEval = Mathf.Min(mSpeedUpEval + deltaTime, SPEED_UP_TIME);

                    var eval = Mathf.Max(SPEED_UP_TIME, distance / MaxSpeedDistance);
                    var speedUpMultiplier = (mFollowTargetCharacterController.GetCurrentMovementSpeedWithoutLocomotionParameters() * mSpeedUpEval) / SPEED_UP_TIME;

                    if (speedUpMultiplier > mUsedTargetSpeed)
                    {
                        mUsedTargetSpeed = speedUpMultiplier;
                    }

                    MoveDelta(directionNormalized * deltaTime * mUsedTargetSpeed * eval, Space.World);
                }

                // Near the target the follow state resets, so the camera waits until
                // StartFollowDistance is reached again.
                if (distance <= 0.01f)
                {
                    ResetFollowTargetParameters();
                }
            }
        }

        private void FollowCursor(float deltaTime)
        {
            // Acts only while cursor following is on and the mouse cursor is an emulated world
            // cursor.
            if (!IsFollowingCursor) return;

            if (!(InputController.InputUnityFunctionWrapper.MouseCursor is EmulatedWorldMouseCursor cursor)) return;

            Vector3 PlayerScreenPosition = MovementTransform.position;
            PlayerScreenPosition.y = 0f;
            Vector3 CursorScreenPosition = cursor.Position;
            Vector3 ScreenCenter = new Vector3((cursor.ExtendX.x + cursor.ExtendX.y) / 2f, (cursor.ExtendZ.x + cursor.ExtendZ.y) / 2f, 0f);

            var relativeCursorPosition = CursorScreenPosition - ScreenCenter;
            var relativeCursorPositionSqrMagnitude = relativeCursorPosition.magnitude;
            // The cursor's offset from the centre of its extents is capped at length 10. Example:
            // (30, 40) becomes (6, 8).
            relativeCursorPosition = relativeCursorPosition.normalized * Mathf.Min(relativeCursorPositionSqrMagnitude, 10);

            // The cursor's y offset drives world z.
            MoveDelta(new Vector3(relativeCursorPosition.x, 0, relativeCursorPosition.y) * deltaTime * GameCameraUnityComponent.CameraConfiguration.MovementSpeedCameraController);

            // The screen shift of the camera's ground point from before to after the move is taken
            // off the cursor, capped at the cursor's own offset so the cursor stops at the centre
            // rather than passing it.
            var screenDelta = Camera.WorldToScreenPoint(PlayerScreenPosition);
            var screenPosition = MovementTransform.position;
            screenPosition.y = 0f;
            screenDelta = Camera.WorldToScreenPoint(screenPosition) - screenDelta;

            var nextDelta = CursorScreenPosition - ScreenCenter;

            if (screenDelta.sqrMagnitude > nextDelta.sqrMagnitude)
            {
                screenDelta = nextDelta;
            }

            cursor.MoveX(-screenDelta.x);
            cursor.MoveY(-screenDelta.y);
        }

        private void UpdateShakes(float deltaTime)
        {
            // Without ShakeTransform, shakes are neither advanced nor removed.
            if (ShakeTransform == null)
            {
                return;
            }
            var shakeDelta = Vector3.zero;
            // Iterating backwards keeps RemoveAt from skipping entries; a shake that finishes
            // still adds its last offset this frame, and the sum is zero once none remain.
            for (var i = mCurrentShakes.Count - 1; i >= 0; i--)
            {
                var shake = mCurrentShakes[i];

                shakeDelta += shake.GetShakeOffset(deltaTime);

                if (shake.IsFinished)
                {
                    mCurrentShakes.RemoveAt(i);
                }
            }

            ShakeTransform.localPosition = shakeDelta;
        }

        private void AutoHeightAdjustment(float deltaTime)
        {
            if (mMoveToTargetYPosition)
            {
                mCurrentYPositionTransitionTime += deltaTime;
                var heightDifference = Mathf.Abs(mSourceYPosition - mTargetYPosition);
                // Duration scales with the height difference. Example: 2 units with
                // HeightAdjustmentTime 0.5 take 1 second; a zero difference ends the transition at
                // once.
                var totalTime = heightDifference * CameraConfiguration.HeightAdjustmentTime;
                if (totalTime <= 0)
                {
                    mMoveToTargetYPosition = false;
                    return;
                }
                var newDeltaY = Mathf.Lerp(mSourceYPosition, mTargetYPosition, (mCurrentYPositionTransitionTime / totalTime));
                // A NaN result puts the camera at height 0.
                if (float.IsNaN(newDeltaY))
                {
                    newDeltaY = 0;
                }
                var newPosition = MovementTransform.position;
                newPosition.y = newDeltaY;
                MovementTransform.position = newPosition;

                if (mCurrentYPositionTransitionTime / totalTime >= 1f)
                {
                    mMoveToTargetYPosition = false;
                }
            }
        }

        private void AutoMove(float deltaTime)
        {
            if (mMoveToTargetPosition)
            {
                // The early exit is checked against full 3D distance before the timer advances.
                if (HasEarlyExitDistance && Vector3.Distance(mTargetPosition, MovementTransform.position) <= mEarlyExitDistance)
                {
                    AutoMovementFinished();
                    return;
                }

                mCurrentPositionTransitionTime += deltaTime;
                // Progress passes through InterpolationCurve; Vector3.Lerp clamps its factor, so
                // the overshooting last frame lands on the target.
                var newPosition = Vector3.Lerp(mSourcePosition, mTargetPosition, CameraConfiguration.InterpolationCurve.Evaluate(mCurrentPositionTransitionTime / mTimeForPositionTransition));
                SetPosition(newPosition);

                if (mCurrentPositionTransitionTime >= mTimeForPositionTransition)
                {
                    AutoMovementFinished();
                }
            }
        }

        private bool HasEarlyExitDistance
        {
            get
            {
                return !float.IsNaN(mEarlyExitDistance);
            }
        }

        private void Callback()
        {
            // State is cleared and the target zeroed before the call, so a move started inside the
            // callback survives.
            if (mMoveCallback != null)
            {
                var callback = mMoveCallback;
                mMoveCallback = null;
                mMoveToTargetPosition = false;
                mTargetPosition = Vector3.zero;

                callback();
            }
        }

        private void AutoMovementFinished()
        {
            // Also clears the interruptible flag so later manual moves no longer try to finish
            // this transition.
            mMoveToTargetPosition = false;
            mIsInterruptable = false;
            Callback();
        }

        private void AutoRotation(float deltaTime)
        {
            if (mRotateToTargetRotation)
            {
                mCurrentRotationTime += deltaTime;
                // Each axis takes the shortest way around the circle via LerpAngle.
                var transitionTime = CameraConfiguration.InterpolationCurve.Evaluate(mCurrentRotationTime / mTimeForRotation);
                var newRotationX = Mathf.LerpAngle(mSourceRotation.x, mTargetRotation.x, transitionTime);
                var newRotationY = Mathf.LerpAngle(mSourceRotation.y, mTargetRotation.y, transitionTime);
                var newRotationZ = Mathf.LerpAngle(mSourceRotation.z, mTargetRotation.z, transitionTime);
                var newRotation = new Vector3(newRotationX, newRotationY, newRotationZ);
                SetRotation(newRotation);

                if (mCurrentRotationTime >= mTimeForRotation)
                {
                    mRotateToTargetRotation = false;
                    // The field is cleared before the callback runs. If it starts a new RotateTo,
                    // that new callback is kept.
                    if (mRotationCallback != null)
                    {
                        var pendingCallback = mRotationCallback;
                        mRotationCallback = null;
                        pendingCallback();
                    }
                }
            }
        }

        private void AutoZoom(float deltaTime)
        {
            if (mZoomToTarget)
            {
                mCurrentZoomTime += deltaTime;
                // The negated source is a positive distance, the same sense as the target.
                var zoomValue = Mathf.Lerp(-mSourceZoomValue, mTargetZoomValue, CameraConfiguration.InterpolationCurve.Evaluate(mCurrentZoomTime / mTimeForZoom));
                // This fraction is not clamped. Example: extends (5, 25) and a distance of 30 give
                // 1.25.
                mZoomState = (zoomValue - CameraConfiguration.ZoomExtends.x) /
                             (CameraConfiguration.ZoomExtends.y -
                              CameraConfiguration.ZoomExtends.x);

                float zoomedValue;
                // Unless bounds are ignored, the fraction is mapped back into ZoomExtends, which
                // clamps it there. ignoreBounds lasts only for this one zoom.
                if (!mIgnoreZoomBounds)
                {
                    zoomedValue = Mathf.Lerp(CameraConfiguration.ZoomExtends.x, CameraConfiguration.ZoomExtends.y,
                        mZoomState);
                }
                else
                {
                    zoomedValue = zoomValue;
                }

                DistanceTransform.localPosition =
                    new Vector3(DistanceTransform.localPosition.x, DistanceTransform.localPosition.y,
                                -zoomedValue);

                AdjustDepthOfField(zoomedValue);
                AdjustGlobalFog();
                // Pitch follows zoom as in Zoom. Since AutoZoom runs after AutoRotation, its pitch
                // wins this frame, and writing source and target keeps later rotation frames from
                // reverting it.
                var zoomState = CameraConfiguration.PitchExtendsInterpolationCurve.Evaluate(mZoomState);
                var rotationValue = Mathf.LerpAngle(CameraConfiguration.PitchExtends.x, CameraConfiguration.PitchExtends.y, Mathf.Clamp01(zoomState));
                PitchTransform.localEulerAngles = new Vector3(rotationValue, PitchTransform.localEulerAngles.y,
                                                              PitchTransform.localEulerAngles.z);
                mSourceRotation.x = rotationValue;
                mTargetRotation.x = rotationValue;
                if (mCurrentZoomTime >= mTimeForZoom)
                {
                    // Flags are cleared before the callback so a ZoomTo inside it starts a fresh
                    // transition.
                    mIgnoreZoomBounds = false;
                    mZoomToTarget = false;
                    if (mZoomCallback != null)
                    {
                        var pendingCallback = mZoomCallback;
                        mZoomCallback = null;
                        pendingCallback();
                    }
                }
            }
        }

        private Vector3 MouseDraggingPosition()
        {
            // Scaled by MouseDragSpeed but not by frame time; the direction is consumed here, so
            // it acts for one update only.
            var delta = mTargetDirection * CameraComponent.MouseDragSpeed;
            mTargetDirection = default(Vector3);
            if (delta.sqrMagnitude < MOVEMENT_ACTIVATION_TRESHOLD)
                return Vector3.zero;

            return delta;
        }

        private void SetTargetDirection(Vector3 targetDirection)
        {
            mTargetDirection = targetDirection;
        }

        private bool IsPositionValid(Vector3 position)
        {
            // The same 0.1-radius downward cast from 50 units above that MoveToTarget uses.
            var ray = new Ray(position + new Vector3(0, 50f, 0), Vector3.down);
            return Physics.SphereCast(ray, 0.1f, float.MaxValue, Layer.CameraPlane.GetMask());
        }

        #region InputMapping

        public override void InitInputMapping(IPointerObserver pointerObserver, IInputManager inputManager)
        {
            base.InitInputMapping(pointerObserver, inputManager);

            // All four camera actions are registered together, and the result is added to
            // mInputActionList.
            mInputActionList.Add(
                inputManager.Register(
                    new InputActionDelegate(RewiredConsts.Action.BattleCamera_Rotate, InputRotate),
                    new InputActionDelegate(RewiredConsts.Action.BattleCameraAdvanced_MoveVertical, MoveCameraVertical),
                    new InputActionDelegate(RewiredConsts.Action.BattleCameraAdvanced_MoveHorizontal, MoveCameraHorizontal),
                    new InputActionDelegate(RewiredConsts.Action.BattleCamera_Zoom, InputZoom)
                )
            );
        }

        protected override void InputRotate(IInputEventArgs data)
        {
            // The axis becomes a yaw rate; Rotate then scales it by frame time and applies the
            // rotation bounds.
            Rotate(new Vector3(0, data.GetAxis() * GameCameraUnityComponent.CameraConfiguration.RotationSpeed));
        }

        protected override void InputZoom(IInputEventArgs data)
        {
            Zoom(data.GetAxis());
            // Refreshes the pointer observer after the view changes.
            UpdatePointerObserver();
        }

        protected override void MoveCameraVertical(IInputEventArgs data)
        {
            // Resetting first means a source that matches neither branch leaves this axis at zero.
            // This axis becomes world z through InputMove.
            mMovementDirectionVector.y = 0;
            if (data.IsCurrentInputSource(InputType.Mouse) || data.IsCurrentInputSource(InputType.Keyboard))
            {
                mMovementDirectionVector.y = data.GetAxis() * GameCameraUnityComponent.CameraConfiguration.MovementSpeedKeyboard;
            }

            if (data.IsCurrentInputSource(InputType.Joystick))
            {
                mMovementDirectionVector.y = data.GetAxis() * GameCameraUnityComponent.CameraConfiguration.MovementSpeedCameraController;
            }
            InputMove();
        }

        protected override void MoveCameraHorizontal(IInputEventArgs data)
        {
            mMovementDirectionVector.x = 0;
            if (data.IsCurrentInputSource(InputType.Mouse) || data.IsCurrentInputSource(InputType.Keyboard))
            {
                mMovementDirectionVector.x = data.GetAxis() * GameCameraUnityComponent.CameraConfiguration.MovementSpeedKeyboard;
            }

            if (data.IsCurrentInputSource(InputType.Joystick))
            {
                mMovementDirectionVector.x = data.GetAxis() * GameCameraUnityComponent.CameraConfiguration.MovementSpeedCameraController;
            }
            InputMove();
        }

        protected override void OnMouseMove(object sender, MouseActionEventArgs eventArgs)
        {
            var dragVector = Vector3.zero;
            // Border scrolling runs only when no drag is active, scrolling is enabled, no
            // cinematic scope is on and the camera is not busy; otherwise the zero vector clears
            // any continuous move.
            if (!InputController.CameraDragger.IsCurrentlyDragging() && mBorderScrollingEnabled && !CinematicScopeEnabled && !IsBusy)
            {
                var position = new Vector2(eventArgs.Position.X, eventArgs.Position.Y);
                if (CameraComponent.IsScreenPositionAtWindowBorder(position, 15f))
                {
                    var edgeScrollingDirection = CameraComponent.GetBorderScrollingDirection(position, 15f);
                    dragVector = new Vector3(edgeScrollingDirection.x, 0, edgeScrollingDirection.y).normalized * GameCameraUnityComponent.CameraConfiguration.MovementSpeedKeyboard;
                    // Example: MovementSpeedKeyboard 10 and a border percentage of 0.5 give 10 ×
                    // 0.04 × 0.5 = 0.2 units per update.
                    dragVector *= 0.04f * CameraComponent.GetBorderSpeedPercentage(position, 15f);
                }
            }

            ContinuousMoveInDirection(dragVector);
            mPointerObserver.Update(eventArgs.Position);
        }

        protected override void InvokeRotationDrag(IMouseButtonController mousebuttoncontroller, DragEventArgs eventargs)
        {
            // Horizontal drag is clamped to ±10 before scaling, which limits the turn from one
            // jerky mouse event.
            float delta = Mathf.Clamp(eventargs.Delta.X, -10, 10);
            Rotate(new Vector3(0f, delta * GameCameraUnityComponent.CameraConfiguration.RotationSpeedMouse, 0f));
            UpdatePointerObserver();
        }

        protected override void InputMove()
        {
            // Stored axes (x, y) become a local (x, 0, y) rate that Move scales by frame time.
            Move(new Vector3(mMovementDirectionVector.x, 0, mMovementDirectionVector.y));
            UpdatePointerObserver();
        }

        protected override void RebindCameraDragger()
        {
            // Camera drags are bound to the right mouse button.
            InputController.CameraDragger.BindTo(InputController.Mouse.MouseInputBehavior.RightButton);
        }

        #endregion InputMapping
    }
}
