#define UNITY_5
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

// ReSharper disable CheckNamespace
namespace RENSAREN.UnityCommons.Input.Gesture
// ReSharper restore CheckNamespace
{
#if UNITY_5
    public class TwoFingerGestureMetrics : ITwoFingerGestureMetrics
    {
        private readonly IGestureMetricsCalculator mCalculator;
        private readonly ITouchMetricsManager mTouchManager;

        public TwoFingerGestureMetrics(IGestureMetricsCalculator calculator, ITouchMetricsManager touchManager)
        {
            mCalculator = calculator;
            mTouchManager = touchManager;
        }

        public bool AnyFingerMoved
        {
            get
            {
                return mCalculator.AnyFingerMoved(FirstFingerMovementDelta, SecondFingerMovementDelta);
            }
        }

        public float Curvature
        {
            get
            {
                return mCalculator.GetCurvature(PreviousFingerDelta, FirstFingerMovementDelta, SecondFingerMovementDelta);
            }
        }

        public Vector2D FirstFingerPosition
        {
            get
            {
                return mTouchManager.ElementAt(0).CurrentPosition;
            }
        }

        public Vector2D SecondFingerPosition
        {
            get
            {
                return mTouchManager.ElementAt(1).CurrentPosition;
            }
        }

        public Vector2D PreviousFingerDelta
        {
            get
            {
                return PreviousSecondFingerPosition - PreviousFirstFingerPosition;
            }
        }

        public Vector2D CurrentFingerDelta
        {
            get
            {
                return SecondFingerPosition - FirstFingerPosition;
            }
        }

        public float RotationAngle
        {
            get
            {
                return mCalculator.GetAngleBetween(CurrentFingerDelta, PreviousFingerDelta);
            }
        }

        public int RotationDirection
        {
            get
            {
                return mCalculator.GetRotationDirection(CurrentFingerDelta, PreviousFingerDelta);
            }
        }

        public bool HasQualified
        {
            get
            {
                return mTouchManager.Count(t => t.Enabled) == 2;
            }
        }

        private Vector2D PreviousFirstFingerPosition
        {
            get
            {
                return mTouchManager.ElementAt(0).PreviousPosition;
            }
        }

        private Vector2D PreviousSecondFingerPosition
        {
            get
            {
                return mTouchManager.ElementAt(1).PreviousPosition;
            }
        }

        private Vector2D FirstFingerMovementDelta
        {
            get
            {
                return FirstFingerPosition - PreviousFirstFingerPosition;
            }
        }

        private Vector2D SecondFingerMovementDelta
        {
            get
            {
                return SecondFingerPosition - PreviousSecondFingerPosition;
            }
        }
    }
#endif
}
