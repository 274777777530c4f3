/*
 * Delays each cell's visual effect in proportion to its distance from the center, scaled by
 * SpreadFactor, so effects ripple outward.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
	public class AreaOfEffectLinearDistanceSpreadVisualSpreadBehaviour : IAreaOfEffectVisualSpreadBehaviour
	{
		public float SpreadFactor { get; set; } = 1;
		
		public float CalculateSpreadDelay(IntVector2D center, IntVector2D position)
		{
			return center.DistanceTo(position) * SpreadFactor;
		}
	}
}
