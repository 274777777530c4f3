/*
 * Clamps any IComparable value by CompareTo: 12.Clamp(0, 10) returns 10, and -3 returns 0.
 */
using System;

namespace RENSAREN.Core.Compatibility.Math
{
	public static class MathExtensions
	{
		public static T Clamp<T>(this T baseValue, T minValue, T maxValue) where T : IComparable<T>
		{
			if(baseValue.CompareTo(maxValue) > 0) return maxValue;
			if(baseValue.CompareTo(minValue) < 0) return minValue;
			return baseValue;
		}
	}
}
