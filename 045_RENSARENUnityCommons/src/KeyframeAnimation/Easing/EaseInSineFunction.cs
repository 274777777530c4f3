/*
 * Returns 1 - cos(p × π / 2) and is shared through the singleton Instance. 0 maps to 0, 1 maps to
 * 1 and 0.5 maps to about 0.293.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseInSineFunction : IEasingFunction
    {
        private EaseInSineFunction()
        {
        }

        public float Ease(float p)
        {
            return 1 - Mathf.Cos(p * Mathf.PI / 2);
        }
        public static readonly IEasingFunction Instance =new EaseInSineFunction();
    }
}
