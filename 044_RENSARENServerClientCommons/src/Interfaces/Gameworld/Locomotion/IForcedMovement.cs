using Dalvevio.GameLogic.Effects;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	/// <summary>
	/// Represents a movement induced by some game effect like pushing or pulling.
	/// 
	/// Within the stages of a \c ForcedMovementSimulationStrategy an \c IForcedMovement is capable of triggering the update
	/// of the underlying \c IForcedMovementSimulationEnvironment of the stage for the moved agent.
	/// 
	/// Any produced \c IForcedMovement is compatible with a \c ForcedMovementSimulationState and is used to update its
	/// attributes with each simulation step.
	/// </summary>
	public interface IForcedMovement
	{
		/// <summary>
		/// Returns the movement to use for the next step, so each step can change or end the
		/// current movement.
		/// </summary>
		IForcedMovement UpdateEnvironment(IForcedMovementSimulationEnvironment simulationEnvironment,
		                                  ISimulationParticipant agent,
		                                  ISimulationParticipant collider,
		                                  IForcedMovementResultBuilder resultBuilder);

		/// <summary>
		/// The agent this movement moves.
		/// </summary>
		int AgentId { get; }

		/// <summary>
		/// Writes the simulated movement into the real game world at the given time within the
		/// activity.
		/// </summary>
		void ApplyToCompositeAndAddToEvaluationResult(int time,
				                                      IForcedMovementEffect effect,
				                                      ILocomotionSystem locomotionSystem,
				                                      ActivityParameters innerActivityParamters);
	}
}
