/*
 * Exposes real-time seconds since startup, clamped so it is never negative.
 */
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Extensions
{
	public static class TimeExtensions
	{
		public static float RealTimeDelta
		{
			get
			{
				return Mathf.Max(Time.realtimeSinceStartup, 0);
			}
		}
	}
}
