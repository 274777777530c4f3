/*
 * Leaves progress unchanged, giving constant-speed motion; the private constructor makes Instance
 * the only object of the class.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;

namespace RENSAREN.UnityCommons.KeyframeAnimation.Easing
{
    public class LinearFunction : IEasingFunction
    {
        public static readonly IEasingFunction Instance = new LinearFunction();

        private LinearFunction()
        {
        }

        public float Ease(float p)
        {
            return p;
        }
    }
}
