using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Gesture
{
    /// <summary>
    /// Calculates common gesture metrics.
    /// </summary>
    public class GestureMetricsCalculator : IGestureMetricsCalculator
    {
        private readonly float mMovementEpsilon;

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureMetricsCalculator" /> class.
        /// </summary>
        /// <param name="movementEpsilon">
        /// The epsilon that a number has to pass in order to be considered a movement. Useful for
        /// eliminating noise.
        /// </param>
        public GestureMetricsCalculator(float movementEpsilon)
        {
            mMovementEpsilon = movementEpsilon;
        }

        #region IGestureMetricsCalculator Members
        /// <summary>
        /// Determines whether the specified deltas are a movement.
        /// </summary>
        /// <param name="firstFingerMovementDelta">The first finger movement.</param>
        /// <param name="secondFingerMovementDelta">The second finger movement.</param>
        /// <returns>
        /// <c>true</c> if the specified deltas are a movement; otherwise, <c>false</c>.
        /// </returns>
        public bool AnyFingerMoved(Vector2D firstFingerMovementDelta, Vector2D secondFingerMovementDelta)
        {
            // Only the larger of the two magnitudes is compared, so one finger moving beyond the
            // epsilon is enough; a delta exactly equal to the epsilon does not count.
            return Math.Max(firstFingerMovementDelta.Abs(), secondFingerMovementDelta.Abs()) > mMovementEpsilon;
        }

        /// <summary>
        /// Returns the gestures curvature.
        /// </summary>
        /// <remarks>
        /// This value is in the interval [0, PI], where PI is the highest degree of co-linearity (Exactly the same).
        /// </remarks>
        /// <param name="previousFingerDelta">The previous finger delta.</param>
        /// <param name="firstFingerMovementDelta">The first finger movement delta.</param>
        /// <param name="secondFingerMovementDelta">The second finger movement delta.</param>
        /// <returns>An angle in radians to indicate colinearity</returns>
        public float GetCurvature(Vector2D previousFingerDelta,
                                  Vector2D firstFingerMovementDelta,
                                  Vector2D secondFingerMovementDelta)
        {
            // The finger with the larger squared length decides; on a tie the second finger is
            // used. Squared lengths avoid square roots and keep the same order.
            return firstFingerMovementDelta.SquaredAbs() > secondFingerMovementDelta.SquaredAbs()
                       ? CalculateAngle(previousFingerDelta, firstFingerMovementDelta)
                       : CalculateAngle(previousFingerDelta, secondFingerMovementDelta);
        }

        /// <summary>
        /// Gets the angle between the specified deltas.
        /// </summary>
        /// <param name="currentFingerDelta">The current finger delta.</param>
        /// <param name="previousFingerDelta">The previous finger delta.</param>
        /// <returns>An angle in radians</returns>
        public float GetAngleBetween(Vector2D currentFingerDelta, Vector2D previousFingerDelta)
        {
            // Both deltas are normalized first so only direction matters; a zero-length delta
            // depends on how Normalized handles it.
            return Vector2D.CalculateShortestAngle(Vector2D.Normalized(currentFingerDelta),
                                                   Vector2D.Normalized(previousFingerDelta));
        }

        /// <summary>
        /// Gets the rotation direction between the deltas.
        /// </summary>
        /// <param name="currentFingerDelta">The current finger delta.</param>
        /// <param name="previousFingerDelta">The previous finger delta.</param>
        /// <returns>-1 for a negative rotation direction, 1 for a positive one.</returns>
        public int GetRotationDirection(Vector2D currentFingerDelta, Vector2D previousFingerDelta)
        {
            // Math.Sign also returns 0 when the deltas are parallel or one is zero, so callers see
            // -1, 0 or 1.
            return Math.Sign(Vector2D.CrossProduct(currentFingerDelta, previousFingerDelta));
        }
        #endregion

        #region Private
        private static float CalculateAngle(Vector2D lastFingerPositionDelta, Vector2D firstFingerMovementDelta)
        {
            // Taking the absolute dot product folds opposite directions onto the same value, so
            // Acos yields [0, PI/2]: 0 for parallel or antiparallel, PI/2 for perpendicular. For
            // example (1,0) against (-1,0) gives dot -1, abs 1, angle 0.
            return Mathf.Acos(Mathf.Abs(Vector2D.DotProduct(Vector2D.Normalized(lastFingerPositionDelta),
                                                            Vector2D.Normalized(firstFingerMovementDelta))));
        }
        #endregion
    }
}
