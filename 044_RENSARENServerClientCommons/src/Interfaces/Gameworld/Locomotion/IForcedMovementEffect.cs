/*
 * Bundles the effects applied when a forced movement collides with, squashes or removes an agent,
 * plus a hint string.
 */
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementEffect
	{
		IEffect<ActivityParameters> CollisionEffect { get; }

		IEffect<ActivityParameters> SquashEffect { get; }

		IEffect<ActivityParameters> RemoveEffect { get; }

		string ForcedMovementHint { get; }
	}
}
