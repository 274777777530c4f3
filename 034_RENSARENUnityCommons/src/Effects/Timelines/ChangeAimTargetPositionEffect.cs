/*
 * Slides the source's existing AimIK target transform in a straight line from where it is to a
 * point on the target over mDuration seconds. Execute takes the anchor name from a
 * TargetHitAreaComponent when the context has one. It then captures the start and end positions.
 * Update interpolates each frame and finishes when time is up. FinishEffect clears
 * mAimAtTransform, which also stops Update.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RootMotion.FinalIK;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public class ChangeAimTargetPositionEffect : AVisualEffect {
        public string TargetAnchorName = "head";
        private float mDuration = 0.1f;
        private Transform mAimAtTransform;
        private AimIK mAimIk;
        private Vector3 mSourcePosition;
        private Vector3 mTargetPosition;
        private float mTimeAccum;

        protected override void Execute() {
            // Read as float here, unlike the double read in AimForTrajectoryEffect.
            if (VisualEffectParameters.Context.TryGetParameter<float>("Duration", out float duration)) {
                mDuration = duration;
            }

            var component = VisualEffectParameters.Context.Get<TargetHitAreaComponent>();

            if (component != null) {
                TargetAnchorName = component.AnchorName;
            }

            mAimIk = VisualEffectParameters.Source.GameObject.GetComponent<AimIK>();
            mAimAtTransform = mAimIk.solver.target;

            // With no IK target there is nothing to move. Finishing leaves mAimAtTransform null,
            // so Update returns at once.
            if (mAimAtTransform == null) {
                FinishEffect();
                return;
            }

            mSourcePosition = mAimAtTransform.position;
            mTargetPosition = GetTargetPosition();
            mTimeAccum = 0;
        }

        /// <summary>
        /// Resolution order: the target entity's named anchor; otherwise TargetWorldPosition; and
        /// if that is exactly zero, the current position, which means no movement.
        /// </summary>
        private Vector3 GetTargetPosition() {
            IUnityEntityController entityController = VisualEffectParameters.Target;

            if (entityController != null) {
                Transform anchor = entityController.Anchors.Get(TargetAnchorName);

                if (anchor != null) {
                    return anchor.position;
                }
            }

            if (VisualEffectParameters.TargetWorldPosition == Vector3.zero) {
                return mAimAtTransform.position;
            }

            return VisualEffectParameters.TargetWorldPosition;
        }

        private void Update() {
            if (mAimAtTransform == null) {
                return;
            }

            mTimeAccum += Time.deltaTime;
            // Example: mDuration 0.1 and 0.05 s elapsed give t = 0.5, so the transform is halfway
            // between start and end.
            var t = Mathf.Clamp01(mTimeAccum / mDuration);
            mAimAtTransform.position = Vector3.Lerp(mSourcePosition, mTargetPosition, t);

            if (mTimeAccum >= mDuration) {
                FinishEffect();
            }
        }

        public override void FinishEffect() {
            // Nulling the transform is what stops Update from moving it again.
            mAimAtTransform = null;
            base.FinishEffect();
        }
    }
}
