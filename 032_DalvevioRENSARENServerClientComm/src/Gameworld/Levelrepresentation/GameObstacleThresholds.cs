/*
 * Exposes the six jump and climb limits of a wrapped threshold object and derives from them a
 * VincibleHeights that sets the height differences a mover can overcome.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class GameObstacleThresholds : IGameObstacleThresholds, IObstacleThresholds, IInstantiable
	{
		private readonly IObstacleThresholds mThresholds;

		private readonly VincibleHeights mVincibleHeights;

		public float JumpObstacleMin => mThresholds.JumpObstacleMin;

		public float JumpObstacleMax => mThresholds.JumpObstacleMax;

		public float ClimbUpMin => mThresholds.ClimbUpMin;

		public float ClimbUpMax => mThresholds.ClimbUpMax;

		public float ClimbDownMin => mThresholds.ClimbDownMin;

		public float ClimbDownMax => mThresholds.ClimbDownMax;

		public IVincibleHeights VincibleHeights => mVincibleHeights;

		public GameObstacleThresholds(IObstacleThresholds th)
		{
			mThresholds = th;
			// Worked example with JumpMin 0.3, JumpMax 1.0, ClimbUp 0.5 to 2.0 and ClimbDown 0.4
			// to 3.0: maxUp is 2.0, maxDown is 3.0, start is 0.3 and minObstacleHeight is 0.3. The
			// properties read here forward to mThresholds, so it must be assigned first.
			float maxUp = Math.Max(JumpObstacleMax, ClimbUpMax);
			float maxDown = Math.Max(JumpObstacleMax, ClimbDownMax);
			float minObstacleHeight = Math.Min(JumpObstacleMin, Math.Min(ClimbUpMin, ClimbDownMin));
			mVincibleHeights = new VincibleHeights(maxUp, maxDown, JumpObstacleMin, minObstacleHeight);
		}

		public object Instantiate()
		{
			// Throws InvalidCastException if the wrapped object's Instantiate returns something
			// other than ObstacleThresholds.
			return new GameObstacleThresholds((ObstacleThresholds)mThresholds.Instantiate());
		}
	}
}
