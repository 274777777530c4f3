/*
 * Mirrors an EaseInElasticFunction built with the same settings, as 1 - In(1 - p). With 1
 * oscillation and springiness 0, p = 0.5 gives 1.25, which overshoots 1.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class EaseOutElasticFunction : IEasingFunction
    {
        private readonly EaseInElasticFunction mEaseInFunction;

        public EaseOutElasticFunction(int oscillations, float springiness)
        {
            mEaseInFunction = new EaseInElasticFunction(oscillations, springiness);
        }

        public float Ease(float p)
        {
            return 1 - mEaseInFunction.Ease(1 - p);
        }
    }
}
