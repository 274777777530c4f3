#define UNITY_5
#if UNITY_5

using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

// ReSharper disable once CheckNamespace
namespace RENSAREN.UnityCommons.Input.Gesture
{
    public class RotationGestureHandler : AGestureHandler
    {
        private readonly ITwoFingerGestureBalancer mBalancer;
        private readonly ITwoFingerGestureMetrics mMetrics;

        private bool mIsActive;

        public override string Name
        {
            get { return "Rotation"; }
        }

        public override bool IsActive
        {
            get
            {
                return mMetrics.HasQualified;
            }
        }

        public RotationGestureHandler(ITwoFingerGestureBalancer balancer, ITwoFingerGestureMetrics metrics)
        {
            mBalancer = balancer;
            mMetrics = metrics;
        }

        public override void Update(float dT)
        {
            if (!mIsActive)
                InvokeGestureStart();

            var rotationAngle = mMetrics.RotationAngle;

            InvokeGesture(mBalancer.GetRotationWeight() * rotationAngle, dT);
        }

        public override void Cancel()
        {
            if (!mIsActive)
                return;

            InvokeGestureEnd();
        }

        private void InvokeGestureStart()
        {
            mIsActive = true;

            if (OnGestureStartDelegate != null)
                OnGestureStartDelegate(this, new MouseActionEventArgs(mMetrics.SecondFingerPosition));
        }

        private void InvokeGestureEnd()
        {
            mIsActive = false;

            if (OnGestureEndDelegate != null)
                OnGestureEndDelegate(this, new MouseActionEventArgs(mMetrics.SecondFingerPosition));


        }

        private void InvokeGesture(float rotationAmount, float dT)
        {
            if (OnGestureDelegate != null)
                OnGestureDelegate(this, new DragEventArgs(Vector2D.One * rotationAmount, dT));
        }
    }
}
#endif
