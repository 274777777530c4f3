/*
 * Squares its input and is shared through the singleton Instance. An input of 0.5 gives 0.25, and
 * inputs are not clamped.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseInQuadFunction : IEasingFunction
    {
        private EaseInQuadFunction()
        {
        }

        public float Ease(float p)
        {
            return p * p;
        }
        public static readonly IEasingFunction Instance =new EaseInQuadFunction();
    }
}
