/*
 * Turns the source to face the target over Duration seconds. Execute flattens the source position
 * to height 0 and computes the unit direction to the target. If both points are equal it finishes
 * at once; otherwise it starts playing. Update then blends the forward vector from the start
 * direction to the end direction until the fraction reaches 1.
 */
namespace RENSAREN.Content.Effects
{
    using Dalvevio.Unity.Timelines.Interfaces;

    using RENSAREN.UnityCommons.Effects;
    using RENSAREN.UnityCommons.Interfaces.Visualization;

    using UnityEngine;

    public class LookAtTargetEffect : MonoBehaviour, IVisualEffect
    {
        public float Duration = 1f;

        private ITimeline mOwningTimeline;
        private bool      mPlaying;

        /// <summary>
        /// The fraction of Duration that has passed so far; 1 means the turn is complete.
        /// </summary>
        private float mT;

        private Vector3 mStartLookDirection;
        private Vector3 mEndLookDirection;

        private Transform mSourceTransform;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            this.mOwningTimeline = owningTimeline;

            VisualActivityParameters parameters = programmingEnvironment.ToParameters();

            this.mSourceTransform = parameters.Source.GameObject.transform;

            // The source's height is set to 0, so the comparison and the direction use only its
            // horizontal position.
            Vector3 sourcePosition = new Vector3(this.mSourceTransform.position.x, 0f, this.mSourceTransform.position.z);
            Vector3 targetPosition = parameters.TargetWorldPosition.ToVector3();

            // Equal points would give a zero direction, so the effect ends without turning.
            if(sourcePosition == targetPosition)
            {
                this.Finish();
                return;
            }

            this.mEndLookDirection = targetPosition - sourcePosition;
            this.mEndLookDirection.Normalize();

            this.mStartLookDirection = this.mSourceTransform.forward;

            this.mPlaying = true;
        }

        private void Update()
        {
            if(this.mPlaying == false)
                return;

            // Example: with Duration 0.5 and a frame of about 0.0167 s, the fraction grows by
            // about 0.033 each frame, so the turn takes about 30 frames.
            this.mT += Time.deltaTime / this.Duration;

            // Finish runs before the last blend. Vector3.Lerp clamps the fraction, so the final
            // frame still sets the exact end direction.
            if(this.mT >= 1f)
                this.Finish();

            this.mSourceTransform.forward = Vector3.Lerp(this.mStartLookDirection, this.mEndLookDirection, this.mT);
        }

        private void Finish()
        {
            this.mPlaying = false;
            this.mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
