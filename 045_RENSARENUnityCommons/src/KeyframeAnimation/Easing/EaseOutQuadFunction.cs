/*
 * Mirrors EaseInQuadFunction as 1 - (1 - p) squared and is shared through the singleton Instance.
 * An input of 0.5 gives 0.75, and 0.4 gives 0.64.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseOutQuadFunction : IEasingFunction
    {
        private EaseOutQuadFunction()
        {

        }
        public float Ease(float p)
        {
            return 1 - EaseInQuadFunction.Instance.Ease(1 - p);
        }
        public static readonly IEasingFunction Instance =new EaseOutQuadFunction();
    }
}
