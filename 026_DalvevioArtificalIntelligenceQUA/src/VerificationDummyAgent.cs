/*
 * Implements IAIAgent with no behaviour. None of its get-only properties is assigned here, so each
 * reads as its type's default, and every method, Dispose included, throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public class VerificationDummyAgent : IAIAgent
    {
        /// <summary>
        /// This also throws, so wrapping the agent in a using block raises NotImplementedException
        /// when the block ends.
        /// </summary>
        public void Dispose()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No constructor or initializer sets these properties, so the reference-typed ones, such
        /// as Entity, AIAgentContext and CurrentPlan, return null.
        /// </summary>
        public Entity Entity { get; }

        public AIAgentGoalManager AIAgentGoalManager { get; }

        public AIAgentContext AIAgentContext { get; }

        public IAIAgentStateController AIAgentStateController { get; }

        public AIAgentGoal CurrentGoal { get; }

        public AIAgentRole CurrentRole { get; }

        public IAITeam AITeam { get; }

        public RuntimePatrolRoute PatrolRoute { get; }

        public RuntimeGuardPoint GuardPoint { get; }

        /// <summary>
        /// Returns the default value of IntVector2D, since nothing assigns it.
        /// </summary>
        public IntVector2D GridPosition { get; }

        public List<IAIAgentAction> CurrentPlan { get; }

        public IActivityAssessmentContext ActivityAssessmentContext { get; }

        public IAIAgentActivityAssessmentConnectorSource AIAgentActivityAssessmentConnectorSource { get; }

        public AISquad AISquad { get; }

        /// <summary>
        /// Turn processing, role, squad, event and skill methods all throw, so this agent can stand
        /// in only where these members are never invoked.
        /// </summary>
        public void ProcessPreTurn(IAITurnResult turnResult, int currentRound)
        {
            throw new NotImplementedException();
        }

        public IAITurnResult ProcessTurn(IAITurnResult turnResult)
        {
            throw new NotImplementedException();
        }

        public void ProcessPostTurn(IAITurnResult turnResult)
        {
            throw new NotImplementedException();
        }

        public void SetRole(AIAgentRole role)
        {
            throw new NotImplementedException();
        }

        public AIAgentRole SetAllowedRole(params AIAgentRole[] rolesByPriority)
        {
            throw new NotImplementedException();
        }

        public void UpdateSquad(int currentRound)
        {
            throw new NotImplementedException();
        }

        public List<AIAgentRuntimeDataEvent> GetEventsSinceLastReport()
        {
            throw new NotImplementedException();
        }

        public List<AIAgentRuntimeDataEvent> GetMostImportantEventsSinceLastReport()
        {
            throw new NotImplementedException();
        }

        public List<SkillDefinition> GetAllAvailableSkills()
        {
            throw new NotImplementedException();
        }

        public void SetAITeam(IAITeam aiTeam)
        {
            throw new NotImplementedException();
        }

        public List<AIAgentRuntimeDataEvent> GetMostImportantUnreportedEventsSinceLastReport()
        {
            throw new NotImplementedException();
        }

        public void SetAISquad(AISquad aiSquad)
        {
            throw new NotImplementedException();
        }
    }
}
