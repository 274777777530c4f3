#define UNITY_5
#if UNITY_5
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace RENSAREN.UnityCommons.Input.Gesture
{
    public class TwoFingerGestureBalancer : ITwoFingerGestureBalancer
    {
        private readonly ITwoFingerGestureMetrics mMetrics;
        private readonly float mZoomAngularLimit;
        private readonly float mRotationAngularLimit;

        private readonly float mBlendInterval;

        public TwoFingerGestureBalancer(ITwoFingerGestureMetrics metrics, float zoomAngularLimit, float rotationAngularLimit)
        {
            mMetrics = metrics;
            mZoomAngularLimit = zoomAngularLimit * Mathf.Deg2Rad;
            mRotationAngularLimit = (90 - rotationAngularLimit) * Mathf.Deg2Rad;

            mBlendInterval = Mathf.Max(mRotationAngularLimit - mZoomAngularLimit, 0);
        }
        
        public float GetZoomWeight()
        {
            if (!mMetrics.AnyFingerMoved)
                return 0f;

            var curvature = mMetrics.Curvature;

            if (curvature < mZoomAngularLimit)
                return 1;

            return curvature < mRotationAngularLimit ? (mRotationAngularLimit - curvature)/mBlendInterval : 0;
        }

        public float GetRotationWeight()
        {   
            if (!mMetrics.AnyFingerMoved)
                return 0f;

            var curvature = mMetrics.Curvature;

            if (curvature > mRotationAngularLimit)
                return 1;

            return curvature > mZoomAngularLimit ? (curvature - mZoomAngularLimit)/mBlendInterval : 0;
        }
    }
}
#endif
