/*
 * Linear scaling of a value from one range onto the range 0 to interpolatedMaxValue.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    public class Interpolator
    {
        public static float Interpolate(float originalMaxValue, float interpolatedMaxValue, float currentValue)
        {
            // There is no clamping: (10, 100, 5) gives 50, and inputs above originalMaxValue scale
            // past the target maximum.
            return (currentValue * interpolatedMaxValue) / originalMaxValue;
        }

        public static float Interpolate(float originalMinValue, float originalMaxValue, float interpolatedMaxValue, float currentValue)
        {
            // Inputs are clamped to the range ends. With min 10, max 20, target 100 and current
            // 15, the result is (5/10)*100 = 50.
            if (currentValue <= originalMinValue)
            {
                return 0f;
            }
            if (currentValue >= originalMaxValue)
            {
                return interpolatedMaxValue;
            }

            var moddedMaximum = originalMaxValue - originalMinValue;
            return ((currentValue - originalMinValue)/moddedMaximum)*interpolatedMaxValue;
        }
    }
}
