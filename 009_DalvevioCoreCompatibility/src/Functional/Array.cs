/*
 * Extension methods that visit or assign every array slot, in index order.
 */
using System;

namespace Dalvevio.Core.Compatibility.Functional
{
	public static class Array
	{
		public static void ApplyWithIndex<T>(this T[] array, Action<T, int> action)
		{
			for (var i = 0; i < array.Length; i++)
			{
				action(array[i], i);
			}
		}

		public static void Set<T>(this T[] array, Func<int, T> initializer)
		{
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = initializer(i);
			}
		}

		/// <summary>
		/// The initializer runs once per slot, so each element gets its own result, such as a
		/// separate new object.
		/// </summary>
		public static void Set<T>(this T[] array, Func<T> initializer)
		{
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = initializer();
			}
		}

		public static void SetToNull<T>(this T[] array) where T : class
		{
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = default(T);
			}
		}
	}
}
