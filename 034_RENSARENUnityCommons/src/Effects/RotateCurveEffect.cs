/*
 * Turns the source object from its starting forward direction toward the target's ground-plane
 * direction, and an animation curve shapes the progress. Execute fixes both directions and derives
 * a duration from the angle; Update slerps between them each frame until the progress passes 1,
 * then notifies the timeline.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class RotateCurveEffect : AVisualEffect
    {
        private float mDuration;

        private Vector3 mSourceStartForward;
        private bool mStarted;
        private Vector3 mTargetDirection;
        private float mTimer;

        [UsedImplicitly]
        public AnimationCurve RotationCurve;

        [UsedImplicitly]
        public float RotationSpeed;

        protected override void Execute()
        {
            mStarted = true;
            mTimer = Time.time;
            Transform sourceTransform = VisualEffectParameters.Source.GameObject.transform;
            Vector3 sourcePos = sourceTransform.position;
            // Dropping y to zero keeps the goal direction horizontal, so only yaw is aimed at.
            Vector3 sourceInGroundPos = new Vector3(sourcePos.x, 0, sourcePos.z);
            Vector3 targetPos = VisualEffectParameters.TargetWorldPosition;
            Vector3 targetInGroundPos = new Vector3(targetPos.x, 0, targetPos.z);
            mTargetDirection = targetInGroundPos - sourceInGroundPos;
            mSourceStartForward = sourceTransform.forward;
            // The duration is angle / (RotationSpeed × 360), so RotationSpeed is measured in turns
            // per second; for example, 90° at 0.5 gives 0.5 s. The 0.01 floor avoids dividing by
            // zero when the source already faces the target.
            mDuration = Vector3.Angle(sourceTransform.forward, mTargetDirection)/(RotationSpeed*360);
            mDuration = Mathf.Max(0.01f, mDuration);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            float progress = (Time.time - mTimer)/mDuration;
            float curveProgress = RotationCurve.Evaluate(progress);
            Quaternion rotation = Quaternion.Slerp(Quaternion.LookRotation(mSourceStartForward),
                Quaternion.LookRotation(mTargetDirection), curveProgress);
            // The frame that passes 1 finishes without applying its rotation, so the object keeps
            // the pose from the previous frame.
            if (progress > 1)
            {
                OwningTimeline.EffectFinished(this);
                mStarted = false;
                return;
            }
            VisualEffectParameters.Source.GameObject.transform.rotation = rotation;
        }

        public override void ResetAndDeactivate()
        {
            mStarted = false;
        }
    }
}
