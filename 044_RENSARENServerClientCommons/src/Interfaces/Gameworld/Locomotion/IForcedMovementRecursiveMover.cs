/*
 * Simulates one forced-movement step for a participant in an environment, records it in the
 * builder and returns the resulting IForcedMovement.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementRecursiveMover
	{
		IForcedMovement SimulateStep(ISimulationParticipant simulationParticipant,
		                             IForcedMovementSimulationEnvironment simulationEnvironment,
		                             IForcedMovementResultBuilder resultBuilder);
	}
}
