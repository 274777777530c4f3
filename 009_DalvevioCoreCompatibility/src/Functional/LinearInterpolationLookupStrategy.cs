/*
 * A lookup strategy with a single shared instance that maps an input onto a float-to-float table.
 * An exact key returns its value. An input outside the key range is clamped to the value of the
 * nearest end key. Any other input is linearly interpolated between the closest keys below and
 * above it.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using Dalvevio.Core.Compatibility.AoT;
    using System.Collections.Generic;
    using System.Linq;

    public class LinearInterpolationLookupStrategy : IDictionaryLookupStrategy
    {
        private static readonly LinearInterpolationLookupStrategy sInstance = new LinearInterpolationLookupStrategy();

        public static LinearInterpolationLookupStrategy Instance
        {
            get
            {
                return sInstance;
            }
        }

        private LinearInterpolationLookupStrategy()
        {
        }

        #region IDictionaryLookupStrategy

        public float GetValueFor(IDictionary<float, float> table, float inputValue)
        {
            // An empty table is rejected through Throw.CheckArgument before any lookup.
            Throw.CheckArgument(table.Count > 0, "table is empty");

            if (table.ContainsKey(inputValue))
            {
                return table[inputValue];
            }

            if (table.Count == 1)
            {
                // With only one entry there is nothing to interpolate between, so that value is
                // returned for every input.
                return table.First().Value;
            }

            IEnumerable<KeyValuePair<float, float>> sortedKeyValuePairs = table.OrderByAotCompatible(t => t.Key);

            // When no key is smaller than the input, the value of the smallest key is returned. A
            // NaN input also lands here, since every comparison with NaN is false.
            if (!sortedKeyValuePairs.Any(a => a.Key < inputValue))
            {
                return sortedKeyValuePairs.First().Value;
            }

            // When no key is larger than the input, the value of the largest key is returned.
            if (!sortedKeyValuePairs.Any(a => a.Key > inputValue))
            {
                return sortedKeyValuePairs.LastAotCompatible().Value;
            }

            // At this point the exact-match and clamping checks have failed, so keys exist on both
            // sides of the input and both neighbours are found.
            KeyValuePair<float, float> leftKeyValuePair = sortedKeyValuePairs.LastAotCompatible(a => a.Key < inputValue);
            KeyValuePair<float, float> rightKeyValuePair = sortedKeyValuePairs.First(a => a.Key > inputValue);

            return Interpolate(inputValue, leftKeyValuePair, rightKeyValuePair);
        }

        #endregion

        private static float Interpolate(float attributeValue, KeyValuePair<float, float> leftKeyValuePair, KeyValuePair<float, float> rightKeyValuePair)
        {
            // Example: left (10, 100), right (20, 200), input 15. The interval is 10 and alpha is
            // 0.5, giving 100 * 0.5 + 200 * 0.5 = 150.
            float attributeInterval = rightKeyValuePair.Key - leftKeyValuePair.Key;
            float attributeIntervalAlpha = (attributeValue - leftKeyValuePair.Key) / attributeInterval;
            return (leftKeyValuePair.Value * (1 - attributeIntervalAlpha)) + (rightKeyValuePair.Value * attributeIntervalAlpha);
        }
    }
}
