/*
 * Accepts every cell unconditionally, so an area of effect using it fills its whole range
 * regardless of distance or the random source.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
	public class AreaOfEffectDefaultSpreadBehaviour : IAreaOfEffectSpreadBehaviour
	{
		public bool SpreadToCell(IntVector2D center, IntVector2D position, float range, IRandomNumberGenerator randomNumberGenerator)
		{
			return true;
		}
	}
}
