/*
 * Gathers one agent's data for a turn. This covers the agent itself, its role, its patrol route
 * with the current point and distance, its guard point, state values, squad and command. It also
 * holds its own position data at turn start and that of other agents.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIAgentDataResult
    {
        public IAIAgent Agent { get; set; }
        public AIAgentRole Role { get; set; }
        public RuntimePatrolRoute PatrolRoute { get; set; }
        public string GuardPointID { get; set; }
        public PatrolRouteHelper.PatrolPoint CurrentPatrolPoint { get; set; }
        public float DistanceToNextPatrolPoint { get; set; }
        /// <summary>
        /// The collections and nested results default to empty instances, so readers need no null
        /// checks on them.
        /// </summary>
        public List<AIAgentStateValue> StateValues { get; set; } = new List<AIAgentStateValue>(0);
        public AgentPositionDataResult AgentDataAtTurnStart { get; set; } = new AgentPositionDataResult();
        /// <summary>
        /// An empty array by default. A new array must be assigned to hold entries, because arrays
        /// cannot grow.
        /// </summary>
        public AgentPositionDataResult[] OtherAgentsPositionData { get; set; } = new AgentPositionDataResult[0];
        /// <summary>
        /// Read-only and created once, so its lists and last suspicious position are filled through
        /// its own methods rather than by replacing it.
        /// </summary>
        public AIAgentLastKnownPositionsResult PointsOfInterestResult { get; } = new AIAgentLastKnownPositionsResult();
        public AISquad Squad { get; set; }
        public IAISquadCommand Command { get; set; }
    }
}
