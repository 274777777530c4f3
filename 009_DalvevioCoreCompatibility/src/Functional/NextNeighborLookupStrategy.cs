/*
 * A lookup strategy with a single shared instance that returns the table value whose key is
 * closest to the input, with no interpolation.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using Dalvevio.Core.Compatibility.AoT;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class NextNeighborLookupStrategy : IDictionaryLookupStrategy
    {
        private static readonly NextNeighborLookupStrategy sInstance = new NextNeighborLookupStrategy();

        public static NextNeighborLookupStrategy Instance
        {
            get
            {
                return sInstance;
            }
        }

        private NextNeighborLookupStrategy()
        {
        }

        #region IDictionaryLookupStrategy

        public float GetValueFor(IDictionary<float, float> table, float inputValue)
        {           
            Throw.CheckArgument(table.Count > 0, "table is empty");

            // Entries are ordered by absolute distance from the input, and the nearest one is
            // taken. Example: with keys 1 and 5 and an input of 2, the distances are 1 and 3, so
            // the value for key 1 is returned.
            return table.OrderByAotCompatible(a => Math.Abs(inputValue - a.Key)).First().Value;
        }

        #endregion
    }
}
