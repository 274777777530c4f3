/*
 * Static builders for movement profiles. Each one creates a default GameObstacleThresholds and
 * then overwrites parts of that instance's own VincibleHeights. The wrapped limits are never
 * changed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public abstract class GameObstacleThresholdsFactory
	{
		public static GameObstacleThresholds CreateProne(IObstacleThresholds thresholds)
		{
			GameObstacleThresholds gameObstacleThresholds = new GameObstacleThresholds(thresholds);
			// The start height is JumpObstacleMin, so with JumpMin 0.3 a prone mover can go at
			// most 0.3 up or down.
			gameObstacleThresholds.VincibleHeights.MaxDown = gameObstacleThresholds.VincibleHeights.Start;
			gameObstacleThresholds.VincibleHeights.MaxUp = gameObstacleThresholds.VincibleHeights.Start;
			return gameObstacleThresholds;
		}

		public static GameObstacleThresholds CreateCannotClimbUp(IObstacleThresholds thresholds)
		{
			GameObstacleThresholds gameObstacleThresholds = new GameObstacleThresholds(thresholds);
			// With JumpMax 1.0 and ClimbUpMax 2.0 the upward limit drops from 2.0 to 1.0, while
			// the downward limit still allows climbing down.
			gameObstacleThresholds.VincibleHeights.MaxUp = gameObstacleThresholds.JumpObstacleMax;
			// ClimbUpMin is left out of the minimum, because climbing up is no longer possible.
			gameObstacleThresholds.VincibleHeights.MinObstacleHeight = Math.Min(gameObstacleThresholds.JumpObstacleMin, gameObstacleThresholds.ClimbDownMin);
			return gameObstacleThresholds;
		}

		public static GameObstacleThresholds CreateDefault(IObstacleThresholds thresholds)
		{
			return new GameObstacleThresholds(thresholds);
		}

		public static GameObstacleThresholds CreateCarryingBody(IObstacleThresholds thresholds)
		{
			GameObstacleThresholds gameObstacleThresholds = new GameObstacleThresholds(thresholds);
			// With JumpMin 0.3 and JumpMax 1.0 the mover can go up 0.3 and down 1.0, whatever the
			// climb limits are.
			gameObstacleThresholds.VincibleHeights.MaxUp = gameObstacleThresholds.JumpObstacleMin;
			gameObstacleThresholds.VincibleHeights.MaxDown = gameObstacleThresholds.JumpObstacleMax;
			gameObstacleThresholds.VincibleHeights.MinObstacleHeight = Math.Min(gameObstacleThresholds.JumpObstacleMin, gameObstacleThresholds.ClimbDownMin);
			return gameObstacleThresholds;
		}
	}
}
