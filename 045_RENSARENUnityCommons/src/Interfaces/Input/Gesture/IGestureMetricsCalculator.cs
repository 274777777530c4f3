/*
 * Computes gesture measures from finger movement vectors: whether any finger moved, the curvature,
 * the angle and the rotation direction.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface IGestureMetricsCalculator
    {
        bool AnyFingerMoved(Vector2D firstFingerMovementDelta, Vector2D secondFingerMovementDelta);
        float GetCurvature(Vector2D previousFingerDelta, Vector2D firstFingerMovementDelta,
            Vector2D secondFingerMovementDelta);
        float GetAngleBetween(Vector2D currentFingerDelta, Vector2D previousFingerDelta);
        /// <summary>
        /// Returns the rotation direction as an int, separate from the float angle.
        /// </summary>
        int GetRotationDirection(Vector2D currentFingerDelta, Vector2D previousFingerDelta);
    }
}
