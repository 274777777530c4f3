/*
 * An easing curve shared through the singleton Instance. Inputs at or outside 0..1 come back
 * unchanged. Inside that range, the loop lowers s until p reaches its band, and it ends because p
 * is above 0. For p = 0.5 the loop stops at s = 2 and the result is 0.234375.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using UnityEngine;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseInBounceFunction : IEasingFunction
    {
        private EaseInBounceFunction()
        {
            
        }
        public float Ease(float p)
        {
            if (p <= 0.0f || p >= 1.0f)
                return p;
            var s = 3;
            var divisor = Mathf.Pow(2, s);
            while (p < (divisor - 1) / 11) 
            {  
                s--;
                divisor = Mathf.Pow(2, s);
            }
            return (float)(1 / Mathf.Pow(4, 3 - s) - 7.5625 * Mathf.Pow((divisor * 3 - 2) / 22 - p, 2));
        }
        public static readonly IEasingFunction Instance = new EaseInBounceFunction();
    }
}
