namespace Dalvevio.Core.Compatibility.Numeric
{
    public static class FloatExtensions
    {
        /// <summary>
        /// The value limited to the range [minimum, maximum]: below it gives minimum, above it gives
        /// maximum, inside it (bounds included) the value itself.
        /// </summary>
        public static float Clamp(this float self, float minimum, float maximum)
        {
            if (self < minimum)
            {
                return minimum;
            }

            return self > maximum ? maximum : self;
        }
    }
}
