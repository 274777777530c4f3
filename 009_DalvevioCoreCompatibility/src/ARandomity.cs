namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// Builds every draw on the one Double a subclass supplies, so a seeded source makes all draws
    /// reproducible.
    /// </summary>
    public abstract class ARandomity : IRandomity
    {
        public abstract double Double();

        /// <summary>
        /// maxValue must be greater than minValue.
        /// </summary>
        public int Integer(int minValue, int maxValue)
        {
            if (maxValue <= minValue)
            {
                throw new ArgumentOutOfRangeException("maxValue", "maxValue must be greater than minValue");
            }
            var range = (long)maxValue - minValue;
            // Double is below 1, so the offset stays below range; the clamp only guards rounding.
            var offset = Math.Min((long)(Double() * range), range - 1);
            return (int)(minValue + offset);
        }

        public bool IsSmallerThan(float chance)
        {
            return Double() < chance;
        }
    }
}
