#define UNITY_5
#if UNITY_5

using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;

// ReSharper disable once CheckNamespace
namespace RENSAREN.UnityCommons.Input.Gesture
{
    public class PanGestureHandler : AGestureHandler
    {
        private readonly IOneFingerGestureMetrics mMetrics;

        private bool mIsActive;

        public PanGestureHandler(IOneFingerGestureMetrics metrics)
        {
            mMetrics = metrics;
        }
        public override string Name
        {
            get { return "Pan"; }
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
            if (!mIsActive)
                InvokeGestureStart();

            InvokeGesture(dT);
        }

        public override void Cancel()
        {
            if (mIsActive)
                InvokeGestureEnd();
        }

        private void InvokeGestureStart()
        {
            mIsActive = true;

            if (OnGestureStartDelegate != null)
                OnGestureStartDelegate(this, new MouseActionEventArgs(mMetrics.CurrentPosition));
        }

        private void InvokeGestureEnd()
        {
            mIsActive = false;

            if (OnGestureEndDelegate != null)
                OnGestureEndDelegate(this, new MouseActionEventArgs(mMetrics.CurrentPosition));
        }

        private void InvokeGesture(float dT)
        {
            if (OnGestureDelegate != null)
                OnGestureDelegate(this, new DragEventArgs(mMetrics.MovementDelta, dT));
        }
    }
}
#endif
