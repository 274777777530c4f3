/*
 * Turns the Target object to face the Source object on the ground plane, either at once in Execute
 * or gradually in Update at RotationSpeed radians per second. In both cases the effect calls
 * FinishEffect when done.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class RotateTowardsSourceEffect : AVisualEffect
    {
        private Vector3 mSourceDirection;

        private bool mStarted;

        public bool RotateInstantly;

        public float RotationSpeed;

        protected override void Execute()
        {
            Vector3 sourcePos = VisualEffectParameters.TargetWorldPosition;
            Vector3 sourceInGroundPos = new Vector3(sourcePos.x, 0, sourcePos.z);
            Vector3 targetPos = VisualEffectParameters.Source.GameObject.transform.position;
            Vector3 targetInGroundPos = new Vector3(targetPos.x, 0, targetPos.z);
            // The flattened, normalized vector points from TargetWorldPosition toward the source
            // object.
            mSourceDirection = (targetInGroundPos - sourceInGroundPos).normalized;
            if (RotateInstantly)
            {
                SetTargetRotation(mSourceDirection);
                FinishEffect();
            }
            else
            {
                mStarted = true;
            }
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }
            Vector3 targetDirection = VisualEffectParameters.Target.GameObject.transform.forward;
            Vector3 newDirection = Vector3.RotateTowards(targetDirection, mSourceDirection,
                Time.deltaTime*RotationSpeed, 0f);
            SetTargetRotation(newDirection);
            // Unity's approximate == is true only when this frame produced no turn. The effect
            // therefore ends one frame after it becomes aligned, or on the first frame if
            // RotationSpeed is 0.
            if (newDirection == targetDirection)
            {
                mStarted = false;
                FinishEffect();
            }
        }

        private void SetTargetRotation(Vector3 rotation)
        {
            VisualEffectParameters.Target.GameObject.transform.rotation = Quaternion.LookRotation(rotation);
        }

        public override void ResetAndDeactivate()
        {
            mStarted = false;
        }
    }
}
