namespace Dalvevio.Core.Compatibility
{
    /// <summary>
    /// Source of random draws, so that a seeded, reproducible source can be used.
    /// </summary>
    public interface IRandomity
    {
        /// <summary>
        /// A value from 0 (inclusive) to 1 (exclusive).
        /// </summary>
        double Double();

        /// <summary>
        /// A whole number from minValue (inclusive) to maxValue (exclusive).
        /// </summary>
        int Integer(int minValue, int maxValue);

        /// <summary>
        /// True with the given probability: a chance of 0.25 gives true in a quarter of the calls.
        /// </summary>
        bool IsSmallerThan(float chance);
    }
}
