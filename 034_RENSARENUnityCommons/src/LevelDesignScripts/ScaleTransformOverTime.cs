/*
 * Loops Target's localScale between From and To along Curve, using a timer that wraps at the time
 * of the curve's last key. Target defaults to this transform.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ScaleTransformOverTime : MonoBehaviour
    {
        public Transform Target;
        public Vector3 From;
        public Vector3 To;
        public AnimationCurve Curve;
        private float mDuration;
        private float mT;

        private void OnEnable()
        {
            if(Target == null)
                Target = transform;

            mDuration = Curve.keys[Curve.length - 1].time;
            mT = 0f;
        }

        private void Update()
        {
            mT += Time.deltaTime;
            // Subtracting instead of resetting keeps the overshoot: with a duration of 2, mT at
            // 1.95 plus 0.1 becomes 0.05.
            if (mT >= mDuration)
                mT -= mDuration;

            // The curve is sampled on its own time axis, from 0 to duration.
            float value = Curve.Evaluate(mT);

            // Vector3.Lerp clamps the curve value into 0..1, so overshooting curves hold at From
            // or To.
            Target.localScale = Vector3.Lerp(From, To, value);
        }
    }
}
