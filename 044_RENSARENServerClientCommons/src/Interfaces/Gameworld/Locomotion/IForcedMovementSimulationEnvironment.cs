/*
 * Represents one forced-movement stage, with an impulse owner and an active flag. It classifies
 * collisions, reduces force, stops, and moves, collides or removes agents, writing collisions and
 * removals to the result builder.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IForcedMovementSimulationEnvironment
	{
		bool IsActive();

		ISimulationParticipant ImpulseOwner { get; }

		IForcedMovementCollisionType DetermineCollisionType(ISimulationParticipant simulationParticipant);

		void ReduceForce();

		void AddAgentCollision(ISimulationParticipant collider, IForcedMovementResultBuilder resultBuilder);

		void RemoveAgent(ISimulationParticipant agent, IForcedMovementResultBuilder resultBuilder);

		void Stop();

		void MoveAgent(ISimulationParticipant agent);
	}
}
