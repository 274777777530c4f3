using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Detects one finger tapping for a specified finger.
    /// </summary>
    public class OneFingerTapHandler : AGestureHandler
    {
        private readonly IOneFingerGestureMetrics mMetrics;
        private readonly float mTimeOut;
        private readonly float mMaxDistance;
        private bool mStarted;
        private float mTimeSum;
        private Vector2D mStartPosition;
        private bool mIsActive;

        /// <summary>
        /// Initializes a new instance of the <see cref="OneFingerTapHandler" /> class.
        /// </summary>
        /// <param name="metrics">The metrics object used to determine this gesture.</param>
        /// <param name="timeOut">The time out due to which the gesture should fail.</param>
        /// <param name="maxDistance">The maximum distance the finger is allowed to travel.</param>
        public OneFingerTapHandler(IOneFingerGestureMetrics metrics, float timeOut, float maxDistance)
        {
            mMetrics = metrics;
            mTimeOut = timeOut;
            mMaxDistance = maxDistance;
        }

        #region IGestureHandler Members
        /// <summary>
        /// Gets the gesture's name which is used for logging purposes.
        /// </summary>
        /// <value>
        /// The gesture name.
        /// </value>
        public override string Name
        {
            get { return "Tap"; }
        }

        /// <summary>
        /// Gets a value indicating whether gesture handling is still performed. If the gesture was cancelled, this is false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public override bool IsActive
        {
            get
            {
                // The getter updates state: once input begins it stays active while exactly one
                // finger qualifies, and drops to false for good when that breaks, until a new
                // InputBegun.
                mIsActive = (mIsActive || mMetrics.InputBegun) &&
                            mMetrics.HasQualified;
                return mIsActive;
            }
        }

        /// <summary>
        /// Updates gesture detection by one frame. Can be used to detect the beginning of a gesture that relies on the dT.
        /// </summary>
        /// <param name="dT">The dT.</param>
        public override void Update(float dT)
        {
            // The first Update after a start or end begins a new tap, resetting the timer and
            // start position.
            if (!mStarted)
                InvokeGestureStart();

            // Time added here includes the frame that started the tap.
            mTimeSum += dT;
        }

        /// <summary>
        /// Cancels gesture processing during a gesture.
        /// </summary>
        public override void Cancel()
        {
            // Cancel is also the path that can report a successful tap; it only fires if a tap was
            // started.
            if (mStarted)
                InvokeGestureEnd();
        }
        #endregion

        #region Private
        private void InvokeGestureStart()
        {
            mStarted = true;
            mTimeSum = 0f;
            mStartPosition = mMetrics.CurrentPosition;

            // The event args carry the same position stored as the start point.
            if (OnGestureStartDelegate != null)
                OnGestureStartDelegate(this, new MouseActionEventArgs(mMetrics.CurrentPosition));
        }

        private void InvokeGestureEnd()
        {
            // Cleared before the checks so the next Update begins a fresh tap whether or not this
            // one succeeded.
            mStarted = false;

            // The end event fires only when the tap stayed within time and distance and the finger
            // has been lifted; otherwise the tap ends silently.
            if (OnGestureEndDelegate != null && !(HasTimedOut || ExceededMaximumDistance) && mMetrics.InputEnded)
                OnGestureEndDelegate(this, new MouseActionEventArgs(mMetrics.CurrentPosition));
        }

        private bool ExceededMaximumDistance
        {
            // Straight-line distance from the start point; a finger that wanders and returns still
            // passes.
            get { return (mMetrics.CurrentPosition - mStartPosition).Abs() > mMaxDistance; }
        }

        private bool HasTimedOut
        {
            // Strictly greater, so a tap lasting exactly the timeout still counts.
            get { return mTimeSum > mTimeOut; }
        }
        #endregion
    }
}
