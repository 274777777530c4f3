using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    /// <summary>
    /// Keeps an agent's state values in step with its entity. The state holds one value for every
    /// definition of AIAgentStateValueDefinitions (saved values come back on load); the values the
    /// agent's situation tells are counted again before each turn, the awareness is set through
    /// the Set...State methods (unaware -1, suspicious 0, alarmed 1, pacified 2).
    /// </summary>
    public class AIAgentStateController : IAIAgentStateController
    {
        private const float UNAWARE = -1f;
        private const float SUSPICIOUS = 0f;
        private const float ALARMED = 1f;
        private const float PACIFIED = 2f;

        private readonly IAIAgent mAIAgent;
        private readonly StatusValueReferences mStatusValueReferences;

        public AIAgentState AIAgentState { get; }

        public AIAgentStateController(IAIAgent aiAgent)
        {
            mAIAgent = aiAgent;
            mStatusValueReferences = new StatusValueReferences(aiAgent.Entity);
            var builder = new AIAgentStateBuilder(aiAgent, mStatusValueReferences);
            foreach (AIAgentStateValueDefinition definition in typeof(AIAgentStateValueDefinitions).GetFields()
                         .Where(a => a.IsStatic && a.FieldType == typeof(AIAgentStateValueDefinition))
                         .Select(a => (AIAgentStateValueDefinition) a.GetValue(null)))
            {
                builder.WithStateValue(definition, definition == AIAgentStateValueDefinitions.AwarenessState ? UNAWARE : 0f);
            }
            AIAgentState = builder.Build();
            AIAgentState.Name = aiAgent.Entity.ToString();
        }

        public float this[AIAgentStateValueDefinition definition]
        {
            get { return AIAgentState[definition]; }
            set { AIAgentState[definition] = value; }
        }

        public void SetUnawareState()
        {
            SetAwareness(UNAWARE);
        }

        public void SetSuspiciousState()
        {
            SetAwareness(SUSPICIOUS);
        }

        public void SetAlarmedState()
        {
            SetAwareness(ALARMED);
        }

        public void SetPacifiedState()
        {
            SetAwareness(PACIFIED);
        }

        public void SetGuardPoint(RuntimeGuardPoint guardPoint)
        {
            mAIAgent.AIAgentContext.GuardPointHelper.SetGuardPoint(guardPoint);
            this[AIAgentStateValueDefinitions.GuardPointIsSet] = (guardPoint != null).ToFloat();
        }

        public void SetPatrolRoute(RuntimePatrolRoute patrolRoute)
        {
            mAIAgent.AIAgentContext.PatrolRouteHelper.SetPatrolRoute(patrolRoute);
            this[AIAgentStateValueDefinitions.PatrolRouteSet] = (patrolRoute != null).ToFloat();
        }

        /// <summary>
        /// Once a round: the agent has spent one more round in its awareness state.
        /// </summary>
        public void PrepareTurnUpdate(int currentRound)
        {
            this[AIAgentStateValueDefinitions.RoundsInAwarenessState] += 1;
        }

        /// <summary>
        /// Counts again what the agent and its team know, and reads the linked status values.
        /// </summary>
        public void PreTurnUpdate(IAITurnResult aiTurnResult, int currentRound)
        {
            foreach (KeyValuePair<AIAgentStateValueDefinition, int> link in mStatusValueReferences.StatusValues)
            {
                this[link.Key] = mStatusValueReferences.GetStatusValue(link.Key).Value;
            }

            var context = mAIAgent.AIAgentContext;
            var team = mAIAgent.AITeam;
            var entity = mAIAgent.Entity;
            this[AIAgentStateValueDefinitions.VisiblePrivateEnemyCount] = context.AIAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots.Count;
            this[AIAgentStateValueDefinitions.GuardPointIsSet] = (context.GuardPointHelper != null && context.GuardPointHelper.CurrentGuardPoint != null).ToFloat();
            this[AIAgentStateValueDefinitions.PatrolRouteSet] = (context.PatrolRouteHelper != null && context.PatrolRouteHelper.RuntimePatrolRoute != null).ToFloat();
            AISquad squad = mAIAgent.AISquad;
            this[AIAgentStateValueDefinitions.HasActiveSquadCommand] = (squad != null && squad.CurrentCommand.CommandType != AISquadCommandType.Null).ToFloat();
            this[AIAgentStateValueDefinitions.SquadCommandType] = squad != null ? (float) squad.CurrentCommand.CommandType : 0f;
            if (team != null)
            {
                this[AIAgentStateValueDefinitions.AliveAllies] = team.Count(a => a != mAIAgent && !a.Entity.IsAgentDead());
                this[AIAgentStateValueDefinitions.KnownTeamEnemyCount] = team.AITeamMemory.KnownEnemySnapshots.Count;
                this[AIAgentStateValueDefinitions.VisibleTeamEnemyCount] = team.AITeamMemory.VisibleEnemySnapshots.Count;
                this[AIAgentStateValueDefinitions.TeamMinimumAwarenessState] = team.AwarenessStateMinumum;
                this[AIAgentStateValueDefinitions.PointsOfInterestAssigned] = team.PointOfInterestManagement.PointsOfInterest.Count(a => a.AssignedAgent == entity);
                if (squad != null)
                {
                    team.AITeamMemory.UpdateVisibleSquadThreatSnapshots(squad);
                    this[AIAgentStateValueDefinitions.VisibleSquadThreatCount] = team.AITeamMemory.VisibleSquadThreatSnapshots[squad].Count;
                }
            }

            // One value per action tag the agent's skills offer; a tag no skill offers any more
            // drops to zero.
            var offeredTags = mAIAgent.GetAllAvailableSkills().Where(a => a != null && a.Activity != null && a.Activity.AgentActionTags != null)
                                      .SelectMany(a => a.Activity.AgentActionTags).Distinct().ToList();
            foreach (AIAgentStateValue stateValue in AIAgentState.AgentStateValues.Where(a => a.AIAgentStateValueDefinition is AiAgentStateValueParameterDefinition))
            {
                stateValue.Value = 0f;
            }
            foreach (var tag in offeredTags)
            {
                AIAgentStateValueDefinition definition = AIAgentStateValueDefinitions.HasActionTag(tag);
                AIAgentStateValue stateValue = AIAgentState.GetStateValue(definition);
                if (stateValue == null)
                {
                    AIAgentState.AgentStateValues.Add(new AIAgentStateValue { AIAgentStateValueDefinition = definition, Value = 1f, AIAgent = mAIAgent });
                }
                else
                {
                    stateValue.Value = 1f;
                }
            }
        }

        /// <summary>
        /// Keeps the values for the next turn and for a savegame.
        /// </summary>
        public void PostTurnUpdate(IAITurnResult aiTurnResult)
        {
            foreach (AIAgentStateValue stateValue in AIAgentState.AgentStateValues)
            {
                mAIAgent.AIAgentContext.AIAgentContinuousStateValueDataComponent.SaveStateValue(stateValue.AIAgentStateValueDefinition, stateValue.Value);
            }
        }

        /// <summary>
        /// A change of awareness starts the count of rounds in the state anew.
        /// </summary>
        private void SetAwareness(float awareness)
        {
            if (!this[AIAgentStateValueDefinitions.AwarenessState].Equals(awareness))
            {
                this[AIAgentStateValueDefinitions.RoundsInAwarenessState] = 0;
            }
            this[AIAgentStateValueDefinitions.AwarenessState] = awareness;
        }

        /// <summary>
        /// Which state values mirror which status values of the agent's entity (by status value
        /// id); the state builder reads a linked value from the entity when it is associated.
        /// </summary>
        public class StatusValueReferences
        {
            private readonly Entity mEntity;

            public Dictionary<AIAgentStateValueDefinition, int> StatusValues { get; } = new Dictionary<AIAgentStateValueDefinition, int>();

            public StatusValueReferences(Entity entity)
            {
                mEntity = entity;
            }

            /// <summary>
            /// The entity's status value linked to the definition; null if the entity has no status
            /// values. Throws for a definition that was never linked.
            /// </summary>
            public StatusValue GetStatusValue(AIAgentStateValueDefinition definition)
            {
                return mEntity.GetStatusValue(StatusValues[definition]);
            }
        }
    }
}
