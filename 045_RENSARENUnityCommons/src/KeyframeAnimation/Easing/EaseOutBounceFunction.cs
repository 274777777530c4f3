/*
 * Mirrors EaseInBounceFunction as 1 - In(1 - p) and is shared through the singleton Instance. For
 * p = 0.5 it gives 1 - 0.234375 = 0.765625.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseOutBounceFunction : IEasingFunction
    {
        private EaseOutBounceFunction()
        {

        }
        public float Ease(float p)
        {
            return 1 - EaseInBounceFunction.Instance.Ease(1 - p);
        }
        public static readonly IEasingFunction Instance =new EaseOutBounceFunction();
    }
}
