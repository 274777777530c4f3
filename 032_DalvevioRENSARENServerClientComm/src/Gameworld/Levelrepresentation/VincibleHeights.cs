/*
 * Mutable limits for the height changes a mover can manage. A negative difference counts as
 * downward and is checked against MaxDown, while zero or positive is checked against MaxUp. Any
 * difference larger in size than Start counts as an obstacle.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class VincibleHeights : IVincibleHeights
	{
		public float MaxUp { get; set; }

		public float MaxDown { get; set; }

		public float Start { get; set; }

		public float MinObstacleHeight { get; set; }

		public VincibleHeights(float maxUp, float maxDown, float start, float minObstacleHeight)
		{
			Start = start;
			MaxUp = maxUp;
			MaxDown = maxDown;
			MinObstacleHeight = minObstacleHeight;
		}

		public bool Fullfills(float value)
		{
			// With MaxUp 2 and MaxDown 3, a value of -2.5 passes but 2.5 fails. Both limits are
			// inclusive.
			if (value < 0f)
			{
				return Math.Abs(value) <= MaxDown;
			}
			return Math.Abs(value) <= MaxUp;
		}

		public bool IsHeightToOvercome(float value)
		{
			// A difference exactly equal to Start is not treated as an obstacle.
			return Math.Abs(value) > Start;
		}
	}
}
