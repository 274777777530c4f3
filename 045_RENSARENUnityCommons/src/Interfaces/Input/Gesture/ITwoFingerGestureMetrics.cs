/*
 * Exposes measures of a two-finger gesture: both finger positions, the current and previous finger
 * deltas, curvature, rotation angle and direction, and whether it has qualified.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface ITwoFingerGestureMetrics
    {
        bool AnyFingerMoved { get; }
        float Curvature { get; }
        Vector2D FirstFingerPosition { get; }
        Vector2D SecondFingerPosition { get; }
        Vector2D PreviousFingerDelta { get; }
        Vector2D CurrentFingerDelta { get; }
        bool HasQualified { get; }
        float RotationAngle { get; }
        int RotationDirection { get; }
    }
}
