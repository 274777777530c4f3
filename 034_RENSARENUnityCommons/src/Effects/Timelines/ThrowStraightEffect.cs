using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    /// <summary>
    /// Moves an item in a straight line from the source's hand anchor to the target's anchor, then
    /// destroys it, or hides it when it comes from the inspector field.
    /// </summary>
    public class ThrowStraightEffect : AVisualEffect
    {
        [UsedImplicitly]
        public string SourceAnchor = "handR";

        [UsedImplicitly]
        public string TargetAnchor = "body";

        [UsedImplicitly]
        public Transform Projectile;

        [UsedImplicitly]
        public float Speed;

        [UsedImplicitly]
        public bool UseItemInHand;

        private float mDuration;
        private Vector3 mEndPoint;
        private Transform mProjectile;
        private bool mStarted;
        private Vector3 mStartPoint;
        private float mTimeAccum;

        protected override void Execute()
        {
            IUnityEntityController source = VisualEffectParameters.Source;
            var handTransform = source.Anchors.Get(SourceAnchor);
            mStartPoint = handTransform.position;

            if (UseItemInHand)
            {
                // Index 0 is the anchor itself, so the held item is the first transform below it.
                var children = handTransform.GetComponentsInChildren<Transform>();
                if (children.Length >= 2)
                {
                    mProjectile = children[1];
                    // Detached so the hand's animation no longer moves it during the flight.
                    mProjectile.SetParent(null);
                }
                else
                {
                    Debug.LogError($"Could not find an item in {SourceAnchor} for {source.GameObject}");
                    FinishEffect();
                    return;
                }
            }
            else
            {
                mProjectile = Projectile;
                mProjectile.gameObject.SetActive(true);
                mProjectile.transform.position = mStartPoint;
            }

            var endPoint = VisualEffectParameters.Target.Anchors.Get(TargetAnchor);
            mEndPoint = endPoint.position;

            var distance = Vector3.Distance(mStartPoint, mEndPoint);
            // Speed must be above 0; a zero gives an infinite duration and the throw never ends.
            mDuration = distance / Speed;

            mStarted = true;
        }

        public override void ResetAndDeactivate()
        {
            base.ResetAndDeactivate();
            mStarted = false;
            mTimeAccum = 0f;
            mStartPoint = Vector3.zero;
            mEndPoint = Vector3.zero;
            // Execute computes the duration again before any use.
            mDuration = float.MinValue;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            // Speed is already counted in mDuration, so the flight takes distance / Speed,
            // e.g. 4 units at speed 2 take 2 s.
            mTimeAccum += Time.deltaTime;

            var t = Mathf.Clamp01(mTimeAccum / mDuration);
            mProjectile.transform.position = Vector3.Lerp(mStartPoint, mEndPoint, t);

            // The item from the hand is destroyed; the inspector projectile is only hidden so that
            // it can be thrown again.
            if (t >= 1)
            {
                mStarted = false;
                if (UseItemInHand)
                {
                    Destroy(mProjectile.gameObject);
                }
                else
                {
                    mProjectile.gameObject.SetActive(false);
                }
                FinishEffect();
            }
        }
    }
}
