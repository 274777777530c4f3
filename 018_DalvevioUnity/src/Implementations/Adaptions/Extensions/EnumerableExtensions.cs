/*
 * Joins items' ToString results with ", ". For example, 1, 2, 3 gives "1, 2, 3", while an empty
 * sequence makes Aggregate throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.Implementations.Adaptions.Extensions
{
	public static class EnumerableExtensions
	{

		public static string ToCommaSeparatedString<T>(this IEnumerable<T> enumerable)
		{
			return enumerable.Select(e => e.ToString()).Aggregate((a, b) => String.Format("{0}, {1}", a, b));
		}

	}
}
