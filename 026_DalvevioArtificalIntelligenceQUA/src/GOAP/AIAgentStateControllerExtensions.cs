/*
 * Extension methods that turn a bool into a float or int: the first value when true, the second
 * when false. The overloads that take delegates invoke only the branch that is picked, so a costly
 * or side-effecting value is computed only when it is needed.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public static class AIAgentStateControllerExtensions
    {
        /// <summary>
        /// With the defaults, true.ToFloat() gives 1 and false.ToFloat() gives 0; passing (5, -1)
        /// gives 5 for true and -1 for false.
        /// </summary>
        public static float ToFloat(this bool self, float @true = 1, float @false = 0)
        {
            return self
                       ? @true
                       : @false;
        }
        public static float ToFloat(this bool self, Func<float> @true, Func<float> @false)
        {
            return self
                       ? @true()
                       : @false();
        }
        public static float ToFloat(this bool self, Func<float> @true, float @false = 0)
        {
            return self
                       ? @true()
                       : @false;
        }
        public static float ToFloat(this bool self, float @true, Func<float> @false)
        {
            return self
                       ? @true
                       : @false();
        }
        public static int ToInt(this bool self, int @true = 1, int @false = 0)
        {
            return self
                       ? @true
                       : @false;
        }
        public static int ToInt(this bool self, Func<int> @true, Func<int> @false)
        {
            return self
                       ? @true()
                       : @false();
        }

    }
}
