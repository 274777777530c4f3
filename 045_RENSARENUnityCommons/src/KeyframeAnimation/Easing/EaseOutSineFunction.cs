/*
 * Eases progress with a quarter sine wave: fast at the start and slowing to a stop at the end.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseOutSineFunction : IEasingFunction
    {
        public static readonly IEasingFunction Instance = new EaseOutSineFunction();

        private EaseOutSineFunction()
        {
        }

        public float Ease(float p)
        {
            // Maps 0..1 onto a quarter turn, so p = 0 gives 0, p = 0.5 gives about 0.707 and p = 1
            // gives 1.
            return Mathf.Sin(p*(Mathf.PI/2));
        }
    }
}
