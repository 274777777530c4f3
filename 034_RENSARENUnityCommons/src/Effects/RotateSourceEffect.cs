/*
 * Turns the Source toward the Target on the horizontal plane over Duration seconds of game time,
 * interpolating from the Source's rotation at Execute, and reports completion when the time is up.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class RotateSourceEffect : AVisualEffect
    {
        [UsedImplicitly] public float Duration;

        private Transform mSource;
        private bool mStarted;

        private Quaternion mStartRotation;
        private Vector3 mTargetDirection;
        private float mTimer;

        protected override void Execute()
        {
            mStarted = true;
            mTimer = Time.time;

            mSource = VisualEffectParameters.Source.GameObject.transform;

            // Both positions are flattened to y = 0, so the facing ignores the height difference
            // and the Source does not tilt.
            Vector3 sourcePos = new Vector3(mSource.position.x, 0f, mSource.position.z);

            Transform target = VisualEffectParameters.Target.GameObject.transform;
            Vector3 targetPos = new Vector3(target.position.x, 0f, target.position.z);

            mTargetDirection = targetPos - sourcePos;
            mStartRotation = mSource.rotation;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
                return;

            float deltaT = (Time.time - mTimer) / Duration;

            if (deltaT >= 1f)
            {
                mStarted = false;
                OwningTimeline.EffectFinished(this);
                return;
            }

            // Example: Duration 0.5 with 0.25 s elapsed gives deltaT 0.5, halfway between the
            // start rotation and the facing; Quaternion.Lerp normalises the result.
            mSource.rotation = Quaternion.Lerp(mStartRotation, Quaternion.LookRotation(mTargetDirection), deltaT);
        }
    }
}
