/*
 * Returns the value for a key, or default(TValue), such as null or 0, when the key is absent.
 */
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Functional
{
	public static class DictionaryExtensions
	{
		public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
		{
			if (!dictionary.ContainsKey(key))
			{
				return default(TValue);
			}

			return dictionary[key];
		}
	}
}
