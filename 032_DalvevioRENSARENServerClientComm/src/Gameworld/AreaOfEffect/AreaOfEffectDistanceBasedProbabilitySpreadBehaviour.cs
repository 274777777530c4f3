/*
 * Accepts a cell with a probability that falls quadratically from the center to the edge of the
 * range.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
	public class AreaOfEffectDistanceBasedProbabilitySpreadBehaviour : IAreaOfEffectSpreadBehaviour
	{
		public bool SpreadToCell(IntVector2D center, IntVector2D position, float range, IRandomNumberGenerator randomNumberGenerator)
		{
			var distance = center.DistanceTo(position);
			var limitedDistance = distance / range;
			// For example, distance 2 and range 4 give a ratio of 0.5 and a probability of 1 −
			// 0.25 = 0.75.
			var probability = 1 - Math.Pow(limitedDistance, 2);
			var value = randomNumberGenerator.GetRandomDouble();

			return value < probability;
		}
	}
}
