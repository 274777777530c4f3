/*
 * Picks an IForcedMovementCollisionType for a participant moving through an environment. Unlike
 * IForcedMovementSimulationEnvironment.DetermineCollisionType, it takes the velocity as an
 * explicit argument.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementSimulationCollisionDetector
	{
		IForcedMovementCollisionType DetermineCollisionType(IForcedMovementSimulationEnvironment simulationEnvironment,
		                                                                   ISimulationParticipant simulationParticipant,
		                                                                   Velocity velocity);
	}
}
