/*
 * Receives turn-order updates as per-agent visualization data, plus a signal when a round ends.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface ITurnbasedSimulationFeedback
	{
		void UpdateAgentList(IEnumerable<AgentTurnVisualizationData> turnVisualizationData);
		void EndRound();
	}
}
