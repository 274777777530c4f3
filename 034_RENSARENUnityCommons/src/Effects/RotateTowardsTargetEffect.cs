using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// This yaws the source to face the target on the horizontal plane at RotationSpeed degrees per
    /// second, then finishes.
    /// </summary>
    [UsedImplicitly]
	internal class RotateTowardsTargetEffect : AVisualEffect
    {
        #region Public Fields

        /// <summary>
        /// The speed in degrees per second that the rotation should take.
        /// </summary>
        public float RotationSpeed;

        /// <summary>
        /// Flag for rotation at the original target position or the current.
        /// </summary>
        public bool UseOriginalTargetPosition;

        #endregion

        #region Private Fields

        /// <summary>
        /// Flag that tells that the target direction is already calculated.
        /// </summary>
        private bool mHasTargetDirection;

        /// <summary>
        /// Boolean stating if the effect has started its animation.
        /// </summary>
        private bool mStarted;

        /// <summary>
        /// The target direction vector to rotate torwards.
        /// </summary>
        private Vector3 mTargetDirection;

        #endregion

        #region Methods

        /// <summary>
        /// Method overriden by the child class for custom execution of the timeline data set.
        /// </summary>
        protected override void Execute()
        {
            // The direction is worked out on the first Update, not here.
            mStarted = true;
        }

        /// <summary>
        /// Method for calculating the target direction.
        /// </summary>
        private void SetTargetDirection()
        {
            var sourcePosition = VisualEffectParameters.Source.GameObject.transform.position;

            // Height is dropped so the rotation never tilts the source up or down.
            var xSource = new Vector3(sourcePosition.x, 0, sourcePosition.z);

            var targetPosition = UseOriginalTargetPosition ? VisualEffectParameters.OriginalTargetWorldPosition : VisualEffectParameters.TargetWorldPosition;

            var xTargetPosition = new Vector3(targetPosition.x, 0, targetPosition.z);

            mTargetDirection = xTargetPosition - xSource;
        }

        #endregion

        /// <summary>
        /// Unity update method.
        /// </summary>
        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            if (!mHasTargetDirection)
            {
                SetTargetDirection();

                mHasTargetDirection = true;
            }


            var currentForward = VisualEffectParameters.Source.GameObject.transform.forward;

            // The maximum step is in radians, so RotationSpeed is effectively in radians per
            // second.
            var newForward = Vector3.RotateTowards(currentForward, mTargetDirection, Time.deltaTime * RotationSpeed, 0);

            // The rotation is done once RotateTowards returns no change. A zero target direction
            // also gives no change, so it finishes immediately.
            if (currentForward == newForward)
            {
                mStarted = false;

                FinishEffect();

                return;
            }

            VisualEffectParameters.Source.GameObject.transform.rotation = Quaternion.LookRotation(newForward);
        }

        /// <summary>
        /// Both flags are cleared so that a reuse computes a fresh target direction.
        /// </summary>
        public override void ResetAndDeactivate()
        {
            mStarted = false;
            mHasTargetDirection = false;
        }
    }
}
