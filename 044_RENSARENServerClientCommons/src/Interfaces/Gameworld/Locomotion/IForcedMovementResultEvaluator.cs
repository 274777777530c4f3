/*
 * Applies an IForcedMovementEffect to the outcome of a forced-movement simulation, using the given
 * activity parameters.
 */
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementResultEvaluator
	{
		void ApplyEffects(IForcedMovementEffect effect,
		                  ForcedMovementResult forcedMovementResult,
		                  ActivityParameters activityParameters);
	}
}
