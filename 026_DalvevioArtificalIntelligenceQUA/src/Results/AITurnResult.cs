/*
 * Snapshots the AI agent's state at the start of its turn for later inspection. The constructor
 * records the agent's position and view direction, the positions of the other AI entities, its
 * role, squad and command, and any patrol and guard-point details. GetLastKnownPositions is called
 * separately to copy the agent's perception memory, points of interest and enemy snapshots into
 * the result.
 */
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Timings;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AITurnResult : AnAITurnResult
    {
        public AITurnResult(IAIAgent aiAgent)
        {
            AgentDataResult.Agent = aiAgent;
            // Reads the grid position and view direction now, so later moves in the turn do not
            // change this entry.
            AgentDataResult.AgentDataAtTurnStart = new AgentPositionDataResult()
            {
                Entity = aiAgent.Entity,
                Position = aiAgent.Entity.GetAgentGridPosition(),
                ViewDirection = aiAgent.Entity.GetAgentViewDirection(),
            };
            FillAllOtherAgentsData(aiAgent);

            AgentDataResult.Role = aiAgent.CurrentRole;
            AgentDataResult.Squad = aiAgent.AISquad;
            // Assumes the agent has a squad, because CurrentCommand is read without a null check.
            AgentDataResult.Command = aiAgent.AISquad.CurrentCommand;

            var patrolRouteHelper = aiAgent.AIAgentContext.PatrolRouteHelper;

            // Patrol data is only recorded for agents with a patrol helper; otherwise those fields
            // keep their defaults.
            if (patrolRouteHelper != null)
            {
                AgentDataResult.PatrolRoute = patrolRouteHelper.RuntimePatrolRoute;
                AgentDataResult.DistanceToNextPatrolPoint = patrolRouteHelper.DistanceToNextPatrolPoint;
                AgentDataResult.CurrentPatrolPoint = patrolRouteHelper.CurrentPatrolPoint;
            }

            var guardPointHelper = aiAgent.AIAgentContext.GuardPointHelper;

            // With no current guard point, GuardPointID keeps its default value.
            if (guardPointHelper.CurrentGuardPoint != null)
            {
                AgentDataResult.GuardPointID = guardPointHelper.CurrentGuardPoint.ID;
            }
        }

        /// <summary>
        /// Collects every entity that has an AIBehaviourConfigurationComponent and a position
        /// component, except this agent's own entity. For each one it records the entity, grid
        /// position and view direction.
        /// </summary>
        private void FillAllOtherAgentsData(IAIAgent aiAgent)
        {
            var entitySystem = aiAgent.AIAgentContext.GameworldInstance.MetaSystemsContext.EntitySystem;
            // The interface-typed component compares against null by reference, bypassing any
            // overloaded equality on the component type.
            var allOtherEntitiesWithPositionComponent = entitySystem.GetEntitiesWithComponent<AIBehaviourConfigurationComponent>().Select(a => new {Entity = a, PositionComponent = a.GetComponent<IPositionComponent>()})
                .Where(b => b.PositionComponent != null && b.Entity != aiAgent.Entity)
                .Select(b =>
                {
                    return new AgentPositionDataResult()
                    {
                        Entity = b.Entity,
                        Position = b.PositionComponent.GridPosition,
                        ViewDirection = b.PositionComponent.ViewDirection,
                    };
                });

            // ToArray runs the deferred query now, capturing positions at turn start instead of
            // whenever the result is first read.
            var otherAgentsDataPositionResults = allOtherEntitiesWithPositionComponent.ToArray();
            AgentDataResult.OtherAgentsPositionData = otherAgentsDataPositionResults;
        }

        /// <summary>
        /// Copies the agent's points of interest into the result. These are the last heard noise
        /// position, the last position of an enemy that disappeared far away, and the team's points
        /// of interest that this agent reported or that are last-known positions. It also copies
        /// the team's visible and invisible enemy snapshots and this agent's own visible-enemy
        /// snapshots.
        /// </summary>
        public override void GetLastKnownPositions()
        {
            var aiAgentContext = AgentDataResult.Agent.AIAgentContext;
            // ToList copies the snapshots at call time, so later perception updates do not alter
            // this result.
            var visibleEnemySnapshots = aiAgentContext.AIAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots.ToList();

            AgentDataResult.PointsOfInterestResult.SetLSP(aiAgentContext.AIAgentPerceptionMemoryDataComponent.LastHeardNoisePosition, aiAgentContext.AIAgentPerceptionMemoryDataComponent.LastFarDisappearedEnemyPosition);
            // A point of interest is kept if this agent is among its reporters, or if its type is
            // LastKnownPosition whoever reported it.
            AgentDataResult.PointsOfInterestResult.SetPoI(aiAgentContext.AIAgent.AITeam.PointOfInterestManagement.PointsOfInterest.Where(a => a.Reporters.Contains(AgentDataResult.Agent.Entity) || a.Type == PointOfInterestType.LastKnownPosition).ToList());

            var teamMemory = AgentDataResult.Agent.AITeam.AITeamMemory;
            AgentDataResult.PointsOfInterestResult.SetSnapshots(teamMemory.InvisibleEnemySnapshots, visibleEnemySnapshots, teamMemory.VisibleEnemySnapshots);
        }
    }
}
