/*
 * Collects collisions, moves, squashes and removals step by step, with NextStep and
 * StoppedPrematurely marking progress. AddAgentCollision returns nothing, while the other three
 * Add calls return an IForcedMovement.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	/// <summary>
	/// Represents a builder to create a \c ForcedMovementResult.
	/// </summary>
	public interface IForcedMovementResultBuilder
	{
		void AddAgentCollision(ISimulationParticipant agent);

		IForcedMovement AddMoveAgent(ISimulationParticipant agent);

		IForcedMovement AddAgentSquash(ISimulationParticipant agent);

		IForcedMovement AddAgentRemoval(ISimulationParticipant agent);

		void NextStep();

		ForcedMovementResult Build();

		void StoppedPrematurely();
	}
}
