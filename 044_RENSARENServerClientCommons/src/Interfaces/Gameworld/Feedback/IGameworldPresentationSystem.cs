/*
 * Receives the visual side of a running gameworld through one call per kind of visualization
 * event. The calls cover start, tile and agent spawning, movement, the start, continuation and end
 * of an agent's turn, skill activation, trigger timeslices, despawning and mission end.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	/// <summary>
	/// IGameworldInstance.SetGameworldFeedback and ICompositeGameworldPresentationSystem.Add both
	/// accept implementations of this interface.
	/// </summary>
	public interface IGameworldPresentationSystem
	{
		void StartGameworld(SlotAssignmentInfo slotAssignmentInfo);
		/// <summary>
		/// Tiles are spawned from a grid position and a TileEffect rather than from an event
		/// object.
		/// </summary>
		void SpawnTile(IntVector2D position, TileEffect tileEffect);
		void InitiateSpawnAgent(InitiateSpawnVisualizationEvent initiateSpawnEvent);
		void SpawnCharacter(CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent);
		void SpawnCore(CoreSpawnVisualizationEvent coreSpawnVisualizationEvent);
		void VisualizeMovement(AgentMovementVisualizationEvent agentMovementVisualizationEvent);
		void StartAgentTurn(AgentSelectionVisualizationEvent agentVisualizationEvent);
		void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback);
		void VisualizeActivityFeedback(ActivateSkillVisualizationEvent activateSkillVisualizationEvent);
		void VisualizeMissionEnd(EndMissionVisualizationEvent endMissionVisualizationEvent);
		/// <summary>
		/// Trigger feedback arrives as a raw Timeslice rather than as a dedicated visualization
		/// event.
		/// </summary>
		void VisualizeTriggerFeedback(Timeslice timeslice);
		void DespawnAgent(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent);
		void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent);
	}
}
