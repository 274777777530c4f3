using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Provides information about what happens after pinch-reset.
    /// </summary>
    public class SnapBehavior
    {
        private readonly float mThreshholdTimeout;
        private readonly Action<Vector2D> mOnSnap;
        private float mCurrentTime;

        /// <summary>
        /// Gets the snap amount. Will be invoked after the time has elapsed.
        /// </summary>
        /// <value>
        /// The snap amount.
        /// </value>
        public Vector2D SnapAmount { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapBehavior"/> class.
        /// </summary>
        /// <param name="snapAmount">The snap amount.</param>
        /// <param name="threshholdTimeout">The time it takes to snap.</param>
        /// <param name="onSnap">On snap.</param>
        public SnapBehavior(Vector2D snapAmount, float threshholdTimeout, Action<Vector2D> onSnap)
        {
            mThreshholdTimeout = threshholdTimeout;
            mOnSnap = onSnap;
            mCurrentTime = 0f;
            SnapAmount = snapAmount;
        }

        /// <summary>
        /// Returns whether the snap should be performed
        /// </summary>
        /// <param name="deltaTime">The amount of time that passed since the last frame.</param>
        /// <returns></returns>
        public bool DidTimeOut(float deltaTime)
        {
            // Time accumulates on every call and is never reset, so after it first returns true,
            // each later call also returns true.
            mCurrentTime += deltaTime;
            // For example with a 0.5 timeout and 0.2 per frame, the third call reaches 0.6 and
            // returns true.
            return mCurrentTime > mThreshholdTimeout;
        }

        /// <summary>
        /// Snaps this instance.
        /// </summary>
        public void Snap()
        {
            // A null callback makes Snap do nothing; the timeout check and the snap are separate
            // steps the caller must sequence.
            if (mOnSnap != null)
                mOnSnap(SnapAmount);
        }
    }
}
