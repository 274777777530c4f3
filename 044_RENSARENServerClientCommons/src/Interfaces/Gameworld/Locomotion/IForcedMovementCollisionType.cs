/*
 * Continues a forced movement after a collision by means of a recursive mover, recording the
 * outcome into the result builder.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementCollisionType
	{
		IForcedMovement ProcessRecursive(IForcedMovementRecursiveMover recursiveMover,
		                                 IForcedMovementResultBuilder resultBuilder);
	}
}
