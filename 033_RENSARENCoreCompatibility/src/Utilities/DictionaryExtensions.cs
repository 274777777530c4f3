using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.Utilities
{
    /// <summary>
    /// Extension methods for <see cref="Dictionary{TKey,TValue}"/> class
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets the value of the specified key and if the key does not exist
        /// add it with the default value.
        /// </summary>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <typeparam name="TValue">Value type</typeparam>
        /// <param name="self">The dictionary.</param>
        /// <param name="key">The key to get.</param>
        /// <param name="defaultValue">The default value for non existent keys.</param>
        /// <returns>The value of the specified key</returns>
        public static TValue GetAndAddDefault<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key,
            TValue defaultValue = default(TValue))
        {
            // Reads back through the indexer after adding, so the returned value is what the
            // dictionary actually stored.
            TValue value;
            if (!self.TryGetValue(key, out value))
            {
                // Add throws if the key appears between the lookup and the insert.
                self.Add(key, defaultValue);
                value = self[key];
            }
            return value;
        }

        /// <summary>
        /// Applies a delta value on the specified key and returns the computed result
        /// </summary>
        /// <typeparam name="TKey">Key type</typeparam>
        /// <param name="self">The dictionary.</param>
        /// <param name="key">The key to describe the value to change with the delta.</param>
        /// <param name="delta">The delta value to change the value about.</param>
        /// <param name="initialDefault">The initial default value for non existent keys.</param>
        /// <returns>The value for <paramref name="key"/> with the applied <paramref name="delta"/> value.</returns>
        public static int ApplyDelta<TKey>(this IDictionary<TKey, int> self, TKey key, int delta, int initialDefault = 0)
        {
            // A missing key starts at initialDefault before the delta is applied; for example
            // initialDefault 10 and delta -3 store and return 7.
            int value;
            if (!self.TryGetValue(key, out value))
            {
                value = initialDefault;
            }
            // Integer addition here wraps on overflow unless the build checks arithmetic.
            value += delta;
            self[key] = value;
            return value;
        }
    }
}
