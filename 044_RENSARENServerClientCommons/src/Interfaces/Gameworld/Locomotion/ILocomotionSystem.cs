using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    /// <summary>
    /// A \c ILocomotion creates the \c IEffects of an agent's movement that is updated based on the current state.
    /// 
    /// Additionally it has access to a config where costs of the movement are defined. The \c ILocomotionSystem updates the state
    /// according to the costs. 
    /// </summary>
	public interface ILocomotionSystem
	{
		/// <summary>
		/// Returns false when the agent is not moved along the path; the cost evaluation decides
		/// the action cost.
		/// </summary>
		bool MoveAgentOnPath(int agentId, IntVector2D targetPosition, IPathCostEvaluation pathCostEvaluation);
		/// <summary>
		/// Write-only, so the presentation sink can be injected after construction.
		/// </summary>
		RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback.IGameworldPresentationSystem GameworldPresentationSystem { set; }
		/// <summary>
		/// Moves the agent directly and returns feedback.
		/// </summary>
		LocomotionSystemFeedback MoveAgentTo(int agentId, IntVector2D targetPosition);
	}
}
