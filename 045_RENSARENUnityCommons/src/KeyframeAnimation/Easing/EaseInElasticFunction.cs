/*
 * An easing curve shaped by an oscillation count and a springiness exponent. Inputs at or outside
 * 0..1 return unchanged. With 1 oscillation and springiness 0, p = 0.5 gives -0.25, which dips
 * below zero.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseInElasticFunction : IEasingFunction
    {
        private readonly int mOscillations;
        private readonly float mSpringiness;

        public EaseInElasticFunction(int oscillations, float springiness)
        {
            mOscillations = oscillations;
            mSpringiness = springiness;
        }

        public float Ease(float p)
        {
            if (p <= 0.0f || p >= 1.0f)
                return p;
            return -Mathf.Pow(2, (4 + mSpringiness) * (p - 1)) * Mathf.Sin((p - 1 - 0.25f / mOscillations) * Mathf.PI * 2.0f * mOscillations);
        }
    }
}
