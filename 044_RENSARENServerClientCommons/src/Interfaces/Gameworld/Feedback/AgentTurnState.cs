namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	/// <summary>
	/// Turn state of one agent within the current round.
	/// </summary>
	public enum AgentTurnState
	{
		Done, // The agent is not active and has an already executed his turn, so he will not participate in the current round
		Active, // The agent is allowed to make any action
		Waiting, // The agent is waiting for his turn and is not able to do any activities
		/// <summary>
		/// Disabled is terminal, since the agent is no longer alive.
		/// </summary>
		Disabled // The agent is not alive any more
	}
}
