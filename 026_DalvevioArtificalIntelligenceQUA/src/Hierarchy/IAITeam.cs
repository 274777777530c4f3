using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	/// <summary>
	/// The whole hierarchy we'll build on top of.
	/// </summary>
	public interface IAITeam : IEnumerable<IAIAgent>
	{
		/// <summary>
		/// Gets the point of interest management.
		/// </summary>
		IPointOfInterestManagement PointOfInterestManagement { get; }

		/// <summary>
		/// Gets the initiative management.
		/// </summary>
		InitiativeManagement InitiativeManagement { get; }

		/// <summary>
		/// Gets the AITeam memory.
		/// </summary>
		AITeamMemory AITeamMemory { get; }

        /// <summary>
        /// Team's runtime data
        /// </summary>
        AITeamRuntimeDataComponent RuntimeDataEvent { get; }

        /// <summary>
        /// Gets the team identifier.
        /// </summary>
        Team Team { get; }

		/// <summary>
		/// Gets the team's AI Team commander.
		/// </summary>
		IAITeamCommander AITeamCommander { get; }

		/// <summary>
		/// Gets the minumum value of the awareness state.
		/// </summary>
		float AwarenessStateMinumum { get; }

		/// <summary>
		/// Gets the maximum value of the awareness state.
		/// </summary>
		float AwarenessStateMaximum { get; }

        /// <summary>
        /// Gets the team's reported importance level.
        /// </summary>
        /// <returns></returns>
        float ReportedImportance { get; set; }

		/// <summary>
		/// Figures out which are the squads we currently have, and returns those.
		/// </summary>
		/// <param name="includeDefault">Include the default team</param>
		/// <returns></returns>
		List<AISquad> GetSquads(bool includeDefault = false);

		/// <summary>
		/// Gets the default squad
		/// </summary>
		/// <returns></returns>
		AISquad GetDefaultSquad();

		/// <summary>
		/// Update the AI Team
		/// </summary>
		/// <param name="currentRound">Current round</param>
		/// <param name="isPreTurnUpdate">True if this is the start of the current round / pre-turn update</param>
		void Update(int currentRound, bool isPreTurnUpdate);

        /// <summary>
        /// Updates the awareness state.
        /// </summary>
        void UpdateAwarenessState();

        /// <summary>
        /// Adds the agent
        /// </summary>
        /// <param name="aiAgent"></param>
        void AddAIAgent(IAIAgent aiAgent);

		/// <summary>
		/// A death in which we weren't involved.
		/// </summary>
		/// <param name="deadAgent">The dead AI Agent</param>
		void OnAgentDied(IAIAgent deadAgent);        

		/// <summary>
		/// This agent was declared dead / despawned whathaveyou.
		/// </summary>
		/// <param name="aiAgent">The AI Agent</param>
		void RemoveAIAgent(IAIAgent aiAgent);

        /// <summary>
        /// Called when information has been relayed to alert the team's commander
        /// </summary>
        /// <param name="agent">The Agent</param>        
        void OnInformationRelayed(IAIAgent agent);

        /// <summary>
        /// Identifies the actor for the round out of a given list of Agents
        /// </summary>
        /// <param name="activatableAgents">List of Agent</param>
        /// <returns>Actor</returns>
        IAIAgent GetActingAgent(List<IAIAgent> activatableAgents);

        /// <summary>
        /// Do pre round type things...
        /// </summary>
        void OnPrepareStartTurn();

		/// <summary>
		/// When a point of interest was reported
		/// </summary>
		/// <param name="pointOfInterest"></param>
		void OnPointOfInterestReported(PointOfInterest pointOfInterest);
	}
}
