/*
 * Makes the source character aim along a trajectory's launch angle and fades that aim in over
 * time. Execute reads an optional "Duration" and a TrajectoryResult from the context. It builds an
 * aim point one horizontal unit from the start toward the end cell, raised by the tangent of the
 * angle, and places an anchor object there. LinkIkToTarget then points the source's AimIK, Recoil
 * and LookIkManager at a new target object at that point. Update ramps both IK weights from 0 to 1
 * over mDuration and finishes after a further DelayFinish.
 */
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using RENSAREN.UnityCommons.Utilities;
using System.Linq;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using RootMotion.FinalIK;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class AimForTrajectoryEffect : AVisualEffect {
        public string AimTransformAnchorName = "aimTransform";
        public float DelayFinish; // How much time to wait after targeting has finished, to finish the whole effect.
        /// <summary>
        /// Default of 0.3 seconds, replaced when the context carries "Duration".
        /// </summary>
        private float mDuration = 0.3f;
        private AimIK mAimIk;
        private LookAtIK mLookAtIk;
        private bool mStarted;
        private float mTimeAccum;
        private GameObject mTargetAnchor;
        private Vector3D mShootDirectionPoint;

        protected override void Execute() {
            // The context value is a double and is narrowed to float.
            if (VisualEffectParameters.Context.TryGetParameter("Duration", out double duration)) {
                mDuration = (float)duration;
            }

            TrajectoryResult trajectory = VisualEffectParameters.Context.Get<TrajectoryResult>();

            var startPos = trajectory.StartPosition;
            var angle = trajectory.Angle;

            var direction = trajectory.EndCellPosition - startPos;

            // Y is zeroed before normalizing so the step toward the end cell is purely horizontal.
            direction = new Vector3D(direction.X, 0, direction.Z).Normalize();

            var bulletStart = startPos + direction;

            // Angle is in degrees. Example: at 45° the tangent is 1, so the point sits one unit
            // forward and one unit up from the start, and the line to it rises at the launch
            // angle.
            mShootDirectionPoint = bulletStart + new Vector3D(0, Mathf.Tan(angle * Mathf.Deg2Rad), 0);
            (mShootDirectionPoint - startPos).Normalize();

            // Parented to this effect's transform, and its world position is set after parenting.
            mTargetAnchor = new GameObject("TargetAnchor");
            mTargetAnchor.transform.SetParent(transform);
            mTargetAnchor.transform.position = mShootDirectionPoint.ToVector3();

            LinkIkToTarget();

            mTimeAccum = 0;
            mStarted = true;
        }

        private void LinkIkToTarget() {
            mAimIk = VisualEffectParameters.Source.GameObject.GetComponent<AimIK>();
            mLookAtIk = VisualEffectParameters.Source.GameObject.GetComponent<LookAtIK>();

            var newIKTarget = new GameObject("_AimIKTarget");
            Transform aimTransformInHandR = GetAimTransformInHandR();

            // Execute creates mTargetAnchor before calling this, so the first branch is the usual
            // path.
            if (mTargetAnchor != null) {
                var target = mTargetAnchor.transform;

                if (target != null) {
                    newIKTarget.transform.position = target.position;
                }
                else {
                    Debug.LogError("No Target Anchor was created!");
                    FinishEffect();
                    return;
                }
            }
            else {
                newIKTarget.transform.position = mShootDirectionPoint.ToVector3();
            }

            // The solver aims from the transform found under the right hand toward the new target
            // object.
            mAimIk.solver.target = newIKTarget.transform;
            mAimIk.solver.transform = aimTransformInHandR;

            // Recoil is optional; when present it is given the same AimIK.
            var recoil = VisualEffectParameters.Source.GameObject.GetComponent<Recoil>();

            if (recoil != null) {
                recoil.aimIK = mAimIk;
            }

            // Searched in children, so the look controller can sit below the source root; it is
            // redirected to the same target.
            LookIkManager lookIkAttachment = VisualEffectParameters.Source.GameObject.GetComponentInChildren<LookIkManager>();

            if (lookIkAttachment != null) {
                lookIkAttachment.OverrideTransform(newIKTarget.transform);
            }
        }

        /// <summary>
        /// Returns the first transform under the "handR" anchor, the anchor itself included, whose
        /// name contains AimTransformAnchorName, or null if none matches.
        /// </summary>
        private Transform GetAimTransformInHandR() {
            return VisualEffectParameters.Source.Anchors.Get("handR")
                .GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(AimTransformAnchorName));
        }

        private void Update() {
            if (!mStarted) {
                return;
            }

            mTimeAccum += Time.deltaTime;

            // Lerp from 0 to 1 equals the clamped ratio. Example: with mDuration 0.3 and 0.15 s
            // elapsed, both weights become 0.5.
            if (mTimeAccum <= mDuration) {
                float weight = Mathf.Lerp(0, 1, Mathf.Clamp01(mTimeAccum / mDuration));

                mAimIk.solver.IKPositionWeight = weight;
                mLookAtIk.solver.IKPositionWeight = weight;
            }

            // Example: with DelayFinish 0.2 the effect ends on the first frame at or after 0.5 s.
            // Weights are not changed during the delay.
            if (mTimeAccum >= mDuration + DelayFinish) {
                FinishEffect();
            }
        }

        public override void FinishEffect() {
            // Weights are forced to 1, so aiming stays fully applied after the effect ends even if
            // the last ramp frame stopped short of 1.
            mAimIk.solver.IKPositionWeight = 1f;
            mLookAtIk.solver.IKPositionWeight = 1f;
            
            mTimeAccum = 0;
            mStarted = false;

            base.FinishEffect();
        }
    }
}
