using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using System.Collections.Generic;
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
    /// <summary>
    /// The team's commander.    
    /// </summary>
    public interface IAITeamCommander
	{
        /// <summary>
        /// Gets the area of interests.
        /// </summary>
        List<AreaOfInterestWrapper> AreasOfInterest { get; }

        /// <summary>
        /// The area of interest whose trigger has this Id, or null.
        /// </summary>
        AreaOfInterestWrapper GetAreaOfInterest(string id);

        /// <summary>
        /// The area the squad stands closest to, or by the squad's center of gravity.
        /// </summary>
        AreaOfInterestWrapper GetClosestAreaOfInterest(AISquad aiSquad);
        AreaOfInterestWrapper GetClosestAreaOfInterestByCoG(AISquad aiSquad);

        /// <summary>
        /// Called when the commander assumes command.
        /// </summary>
        void OnCommandAssumed();

        /// <summary>
        /// Update the commander. Anything here makes core functionality for commands.
        /// </summary>
        /// <param name="currentRound">Current round</param>		
        void Update(int currentRound);

        /// <summary>
        /// Called when an AI is added into the team
        /// </summary>
        /// <param name="aiAgent">The AI added into the team</param>
        void OnAgentAdded(IAIAgent aiAgent);

        /// <summary>
        /// When data has been given to the commander by one of the team's agents
        /// </summary>
        /// <param name="agent">The AI that relayed the data</param>
        void OnInformationRelayed(IAIAgent agent);

        /// <summary>
        /// In case an agent died and it was working for the team, we'll get notified through this. The dead agent could be another teams (i.e. one put in squad but was working for team).
        /// </summary>
        /// <param name="deadAgent">The AI that died</param>
        void OnAgentDied(IAIAgent deadAgent);

        /// <summary>
        /// In the case of an agent needing to be removed from the team.
        /// </summary>
        /// <param name="aiAgent">The AI removed from the team</param>
        void OnAgentRemoved(IAIAgent aiAgent);

        /// <summary>
        /// Called from the team when a point of interest was reported
        /// </summary>
        /// <param name="pointOfInterest"></param>
        void OnPointOfInterestReported(PointOfInterest pointOfInterest);

		/// <summary>
		/// Message received from an agent
		/// </summary>
		/// <param name="message">The message as short string</param>
		void OnMessageReceived(string message);
	}
}
