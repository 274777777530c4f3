#define UNITY_5
#if UNITY_5
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace RENSAREN.UnityCommons.Input.Gesture
{
    public class SnappingGestureHandler : AGestureHandler
    {
        private readonly ITwoFingerGestureBalancer mBalancer;
        private readonly ITwoFingerGestureMetrics mMetrics;
        private readonly SnapBehavior mDoNotSnap = new SnapBehavior(Vector2D.Zero, 0, null);
        private readonly float mSpeedThreshhold;
        private readonly float mThreshholdTimeout;

        private SnapBehavior SnapBehaviorLeft
        {
            get
            {
                return new SnapBehavior(DragEventArgs.CounterClockwise, mThreshholdTimeout, InvokeGesture);
            }
        }
        
        private SnapBehavior SnapBehaviorRight
        {
            get
            {
                return new SnapBehavior(DragEventArgs.Clockwise, mThreshholdTimeout, InvokeGesture);
            }
        }
        
        private SnapBehavior SnapToNearest
        {
            get
            {
                return new SnapBehavior(Vector2D.Zero, float.PositiveInfinity, InvokeGesture);
            }
        }

        private SnapBehavior mCurrentSnapBehavior;

        public SnappingGestureHandler(ITwoFingerGestureBalancer balancer, float speedThreshhold, float threshholdTimeout, ITwoFingerGestureMetrics metrics)
        {
            mBalancer = balancer;
            mSpeedThreshhold = speedThreshhold;
            mThreshholdTimeout = threshholdTimeout;
            mMetrics = metrics;
            
            mCurrentSnapBehavior = mDoNotSnap;
        }
        
        public override string Name
        {
            get { return "Snap"; }
        }

        public override bool IsActive
        {
            get
            {
                return mMetrics.HasQualified;
            }
        }

        public override void Update(float dT)
        {
            if (mCurrentSnapBehavior.DidTimeOut(dT))
                mCurrentSnapBehavior = SnapToNearest;
                
            if (GetAngularSpeed(dT) > mSpeedThreshhold && RotationWeight > 0.5f)
                mCurrentSnapBehavior = mMetrics.RotationDirection < 0 ? SnapBehaviorRight : SnapBehaviorLeft;

        }

        public override void Cancel()
        {
            mCurrentSnapBehavior.Snap();
            mCurrentSnapBehavior = mDoNotSnap;
        }

        private void InvokeGesture(Vector2D rotationAmount)
        {
            if (OnGestureDelegate != null)
                OnGestureDelegate(this, new DragEventArgs(rotationAmount, 1));
        }
        
        private float RotationWeight
        {
            get
            {
                return mBalancer.GetRotationWeight();
            }
        }

        private float GetAngularSpeed(float dT)
        {
            return Mathf.Abs(mMetrics.RotationAngle) / dT;
        }
    }
}
#endif
