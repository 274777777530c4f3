/*
 * A lookup strategy with a single shared instance that ignores the table and returns the input
 * value unchanged.
 */
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Functional
{
    public class IdentityLookupStrategy : IDictionaryLookupStrategy
    {
        private static readonly IdentityLookupStrategy sInstance = new IdentityLookupStrategy();

        public static IdentityLookupStrategy Instance
        {
            get
            {
                return sInstance;
            }
        }

        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private IdentityLookupStrategy()
        {
        }

        #region IDictionaryLookupStrategy

        /// <summary>
        /// The table is never read, so any table, including an empty one, gives back inputValue.
        /// </summary>
        public float GetValueFor(IDictionary<float, float> table, float inputValue)
        {
            return inputValue;
        }

        #endregion
    }
}
