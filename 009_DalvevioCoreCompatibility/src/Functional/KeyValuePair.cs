/*
 * Creates a new pair whose key and value are the Clone results of the original key and value.
 */
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Functional
{
	public static class KeyValuePair
	{
		public static KeyValuePair<TKey, TValue> Clone<TKey, TValue>(this KeyValuePair<TKey, TValue> keyValuePair)
			where TKey : IClonable<TKey>
			where TValue : IClonable<TValue>
		{
			return new KeyValuePair<TKey, TValue>(keyValuePair.Key.Clone(), keyValuePair.Value.Clone());
		}
	}
}
