using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Provides gesture metrics for a gesture that relies on a single finger movement.
    /// </summary>
    public class OneFingerGestureMetrics : IOneFingerGestureMetrics
    {
        private readonly ITouchMetricsManager mMetricsManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="OneFingerGestureMetrics" /> class.
        /// </summary>
        /// <param name="metricsManager">The metrics manager.</param>
        public OneFingerGestureMetrics(ITouchMetricsManager metricsManager)
        {
            mMetricsManager = metricsManager;
        }

        #region IOneFingerGestureMetrics Members

        /// <summary>
        /// Gets a value indicating whether gesture conditions are met.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has qualified; otherwise, <c>false</c>.
        /// </value>
        public bool HasQualified
        {
            get
            {
                // Counts enabled touches on every read; exactly one qualifies, so zero or two
                // enabled fingers both disqualify.
                return mMetricsManager.Count(t => t.Enabled) == 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether input has begun this frame.
        /// </summary>
        /// <value>
        /// <c>true</c> if [input begun]; otherwise, <c>false</c>.
        /// </value>
        public bool InputBegun
        {
            // True only when the last frame had no touches, which marks the first frame of a new
            // touch.
            get { return mMetricsManager.PreviousTouchCount < 1; }
        }

        /// <summary>
        /// Gets a value indicating whether input has ended this frame.
        /// </summary>
        /// <value>
        /// <c>true</c> if [input ended]; otherwise, <c>false</c>.
        /// </value>
        public bool InputEnded
        {
            // Checks the current count, not the enabled count, so a disabled touch still held
            // keeps input from ending.
            get { return mMetricsManager.CurrentTouchCount == 0; }
        }

        /// <summary>
        /// Gets the current position.
        /// </summary>
        /// <value>
        /// The current position.
        /// </value>
        public Vector2D CurrentPosition
        {
            // Always reads the first touch; with no touches ElementAt throws, so guard with
            // HasQualified before use.
            get { return mMetricsManager.ElementAt(0).CurrentPosition; }
        }

        /// <summary>
        /// Gets the movement delta.
        /// </summary>
        /// <value>
        /// The movement delta.
        /// </value>
        public Vector2D MovementDelta
        {
            // Per-frame movement of the first touch, current minus previous position.
            get { return CurrentPosition - PreviousPosition; }
        }

        private Vector2D PreviousPosition
        {
            get { return mMetricsManager.ElementAt(0).PreviousPosition; }
        }

        #endregion
    }
}
