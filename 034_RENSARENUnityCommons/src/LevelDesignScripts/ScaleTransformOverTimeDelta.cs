/*
 * Pulses Target's localScale from its captured scale toward that scale plus Delta along a looping
 * Curve. OnEnable captures the current scale as From, and OnDisable writes it back, so disabling
 * leaves the original size. Start, which runs after the first OnEnable, fixes To and reads the
 * loop duration.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class ScaleTransformOverTimeDelta : MonoBehaviour
    {
        public Transform Target;
        public Vector3 Delta;
        public AnimationCurve Curve;
        private float mDuration;
        private float mT;
        private Vector3 From;
        private Vector3 To;

        private void Start()
        {
            if(Target == null)
                Target = transform;

            From = Target.localScale;
            // To is computed only once: scale 1 with Delta 0.5 gives To 1.5, and a later re-enable
            // updates From but not To.
            To = From + Delta;

            mDuration = Curve.keys[Curve.length - 1].time;
            mT = 0f;
        }

        private void OnEnable()
        {
            From = (Target != null ? Target : transform).localScale;
        }

        private void OnDisable()
        {
            // A zero From is treated as nothing captured, so the scale is left as it is.
            if (From != Vector3.zero)
            {
                (Target != null ? Target : transform).localScale = From;
            }
        }

        private void Update()
        {
            mT += Time.deltaTime;
            if (mT >= mDuration)
            {
                mT -= mDuration;
                // The duration is re-read at each wrap, so curve edits made at runtime take effect
                // from the next loop.
                mDuration = Curve.keys[Curve.length - 1].time;
            }

            // The curve is sampled in seconds, as in ScaleTransformOverTime.
            float value = Curve.Evaluate(mT);

            Target.localScale = Vector3.Lerp(From, To, value);
        }
    }
}
